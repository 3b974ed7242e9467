/*
 * Two tests on content data: an article-to-product association is saved, a second one to a product
 * that does not exist is skipped without an error, and the site's associations are then deleted;
 * separately, metadata is saved and read back, and one rating of 5 is folded into the article's
 * stored average. The cache is cleared before each read that must see a change written after an
 * earlier read.
 */
using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Content associations, metadata and ratings through ContentService and AssociationService, on the seed's article
    /// 6001 and product 1. The associations are saved under site id 6000, which no other test uses.
    /// </summary>
    public class ContentTests
    {
        [Fact]
        public void AnAssociationIsSavedOnlyBetweenExistingContentsAndDeletedWithItsSite()
        {
            var contentService = ServiceFactory.CreateService<ContentService>();
            contentService.SaveContentToContent(new ContentToContent { SiteId = 6000, ContentType = ContentType.Article, ContentId = 6001,
                AssociatedSiteId = 6000, AssociatedContentType = ContentType.Product, AssociatedContentId = 1, Enabled = true });
            // no product 6999: nothing is saved
            contentService.SaveContentToContent(new ContentToContent { SiteId = 6000, ContentType = ContentType.Article, ContentId = 6001,
                AssociatedSiteId = 6000, AssociatedContentType = ContentType.Product, AssociatedContentId = 6999, Enabled = true });

            // Single holds only because the association to product 6999 left no row.
            ContentToContent association = contentService.GetContentToContentByContentTypes(6000, ContentType.Article, ContentType.Product, 6001).Single();
            Assert.Equal(1, association.AssociatedContentId);

            ServiceFactory.CreateService<AssociationService>().DeleteAssociationsBySiteId(6000);
            MelraDex.Caching.Cache.Instance.Clear();
            // Clearing the cache first makes this read go past the list cached by the read above.
            Assert.Empty(contentService.GetContentToContentByContentTypes(6000, ContentType.Article, ContentType.Product, 6001));
        }

        [Fact]
        public void MetadataAndARatingAreSavedAndReadBack()
        {
            var contentService = ServiceFactory.CreateService<ContentService>();
            var metadata = new ContentMetadata { SiteId = 1, ContentType = ContentType.Article, ContentId = 6001, Title = "Centrifuge X100 review",
                                                 Keywords = "centrifuge, x100", Description = "How the X100 does in the lab.", Enabled = true };
            contentService.SaveContentMetadata(metadata);
            ContentMetadata saved = contentService.GetContentMetadata(metadata.Id);
            Assert.Equal(new[] { "Centrifuge X100 review", "centrifuge, x100" }, new[] { saved.Title, saved.Keywords });

            // one more rating of 5 for the article: the average and the count change
            ContentRating rating = contentService.GetContentRating(1, ContentType.Article, 6001)
                                   ?? new ContentRating { SiteId = 1, ContentTypeId = ContentType.Article, ContentId = 6001, Enabled = true };
            // Running average: with a stored rating of 4 over 3 votes, (4 × 3 + 5) / (3 + 1) gives
            // 4.25.
            decimal average = (rating.Rating * rating.RatingCount + 5) / (rating.RatingCount + 1);
            // Rounded to four places before saving; the check below expects exactly this value
            // back.
            rating.Rating = decimal.Round(average, 4);
            rating.RatingCount++;
            // Saving a new rating writes its Id back into the object, which the check below
            // compares.
            contentService.SaveContentRating(rating);
            MelraDex.Caching.Cache.Instance.Clear();
            ContentRating read = contentService.GetContentRating(1, ContentType.Article, 6001);
            Assert.Equal(new[] { rating.Id, rating.RatingCount }, new[] { read.Id, read.RatingCount });
            Assert.Equal(rating.Rating, read.Rating);
        }
    }
}
