/*
 * The first test builds an ArticleRestoreEntityDto from article 6002 as it stands, removes the
 * article and its relations, then restores it from that DTO. It checks the title, the flags, the
 * section, the resource attribute, the custom property and the product link, and that no
 * archived_article row for 6002 remains. The shared cache is cleared after the removal and after
 * the restore, so the following reads don't return objects cached before. The second test looks up
 * archived product 6000 and the unknown id 6999.
 */
using System.Linq;
using MelraDex.Core.Data.Dto.Sync.ArticleSync;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Archiving removes a live article with its relations; restoring brings it back from what the archive holds (the
    /// seed's article 6002 and its archive row); an archived product is found by its product id.
    /// </summary>
    public class ArchiveTests
    {
        [Fact]
        public void AnArchivedArticleIsRemovedWithItsRelationsAndRestored()
        {
            var articleService = ServiceFactory.CreateService<ArticleService>();
            var contentService = ServiceFactory.CreateService<ContentService>();

            // what the archive keeps of the article; rows that the restore saves as new carry no id of their own
            var sections = articleService.GetArticleSections(6002);
            // Resources are fetched one section at a time and flattened into a single list.
            var resources = sections.SelectMany(s => articleService.GetArticleResourceInformation(s.Id)).ToList();
            // The Select lambdas set Id to 0 on the fetched attributes and custom properties
            // themselves, so the restore inserts them as new rows. The article, sections and
            // resources keep their ids.
            var archived = new ArticleRestoreEntityDto
            {
                Article = articleService.GetArticle(6002),
                ArticleSection = sections,
                ArticleResource = resources.Select(r => r.ArticleResource).ToList(),
                ArticleResourceAttribute = resources.SelectMany(r => r.ArticleResourceAttributeCollection).Select(a => { a.Id = 0; return a; }).ToList(),
                ArticleCustomProperty = articleService.GetArticleCustomProperties(6002).Select(p => { p.Id = 0; return p; }).ToList(),
                ContentToContent = contentService.GetContentToContentByContentTypes(1, ContentType.Article, ContentType.Product, 6002)
            };

            articleService.RemoveArchivedArticleAndRelations(6002);
            MelraDex.Caching.Cache.Instance.Clear();
            Assert.Null(articleService.GetArticle(6002));
            Assert.Empty(articleService.GetArticleSections(6002));
            Assert.Empty(contentService.GetContentToContentByContentTypes(1, ContentType.Article, ContentType.Product, 6002));

            var restoreService = ServiceFactory.CreateService<ArticleRestoreService>();
            // Only the absence of an exception shows that a null DTO is ignored.
            restoreService.RestoreArchivedArticle(null);   // nothing to restore: ignored
            restoreService.RestoreArchivedArticle(archived);
            MelraDex.Caching.Cache.Instance.Clear();
            Article restored = articleService.GetArticle(6002);
            Assert.Equal("Pipette calibration, 2019 edition", restored.Title);
            Assert.True(restored.Published && restored.Enabled && restored.SearchContentModified);
            ArticleSection section = articleService.GetArticleSections(6002).Single();
            // The section's id was not cleared in the DTO, so it comes back as 6002.
            Assert.Equal(6002, section.Id);
            Assert.Equal("<p>Weigh ten draws of water.</p>",
                         articleService.GetArticleResourceInformation(section.Id).Single().ArticleResourceAttributeCollection.Single().ArticleResourceAttributeValue);
            Assert.Equal("Advanced", articleService.GetArticleCustomProperties(6002).Single().CustomPropertyValue);
            // The restored article-to-product link points to product 2.
            Assert.Equal(2, contentService.GetContentToContentByContentTypes(1, ContentType.Article, ContentType.Product, 6002).Single().AssociatedContentId);
            // COUNT(*) comes back as a long. After the restore no archived_article row for 6002
            // may be left.
            Assert.Equal(0, (long)MariaDb.Scalar("SELECT COUNT(*) FROM archived_article WHERE article_id = 6002"));
        }

        [Fact]
        public void AnArchivedProductIsFoundByItsProductIdAndAnUnknownOneIsEmpty()
        {
            var archivedProductService = ServiceFactory.CreateService<ArchivedProductService>();
            ArchivedProduct product = archivedProductService.GetArchivedProductByProductId(6000);
            Assert.Equal(new[] { "Pipette P10 (discontinued)", "P-10" }, new[] { product.ProductName, product.CatalogNumber });
            // An unknown product id yields an object with Id 0, not null.
            Assert.Equal(0, archivedProductService.GetArchivedProductByProductId(6999).Id);
        }
    }
}
