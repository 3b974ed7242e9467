/*
 * Restores an archived article from an ArticleRestoreEntityDto snapshot into the live tables and,
 * in the other direction, replaces a live article with an archive entry. A restore runs in one
 * TransactionScope: the article is written first, then its child rows, and the archive record is
 * removed last. Child rows that other rows point to are re-inserted under a new identity. Their
 * dependants are first collected by the old id and then rewritten to the new one. The two services
 * used for this are created once per instance and shared by all methods.
 */
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Dto.Sync.ArticleSync;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Services.Interfaces;

namespace MelraDex.Core.Services
{
    public class ArticleRestoreService : ServiceBase, IArticleRestoreService
    {
        /// <summary>
        /// Created by ServiceFactory when the instance is built; used for the article, section and
        /// resource writes, for author lookup and for removing live articles.
        /// </summary>
        readonly ArticleService _articleService = ServiceFactory.CreateService<ArticleService>();
        readonly ArchivedArticleService _archivedArticleService = ServiceFactory.CreateService<ArchivedArticleService>();

        /// <summary>
        /// A null DTO is ignored without error; otherwise the DTO's Article must be non-null,
        /// because its flag and Id are used directly.
        /// </summary>
        public void RestoreArchivedArticle(ArticleRestoreEntityDto articleEntityDto)
        {
            if (articleEntityDto != null)
            {
                var contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
                var articleParameterDao = DaoFactory.CreateDao<IArticleParameterDao>();
                // Held as the concrete ArticleSectionParameterDao, which is the type
                // SaveArticleSections declares for this parameter.
                var articleSectionParameterDao = new ArticleSectionParameterDao();
                var articleResourceAttributeDao = DaoFactory.CreateDao<IArticleResourceAttributeDao>();
                var articleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();
                var articleRatingDao = DaoFactory.CreateDao<IArticleRatingDao>();
                var articleCustomPropertyDao = DaoFactory.CreateDao<IArticleCustomPropertyDao>();
                var articleCommentDao = DaoFactory.CreateDao<IArticleCommentDao>();
                var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
                var fixedUrlSettingDao = DaoFactory.CreateDao<IFixedUrlSettingDao>();
                var legacyFixedUrlDao = DaoFactory.CreateDao<ILegacyFixedUrlDao>();
                var contentToContentDao = DaoFactory.CreateDao<IContentToContentDao>();
                var contentToContentSettingstDao = DaoFactory.CreateDao<IContentToContentSettingDao>();
                var exhibitionDao = DaoFactory.CreateDao<IExhibitionDao>();
                var exhibitionCategoryDao = DaoFactory.CreateDao<IExhibitionCategoryDao>();
                var exhibitionCategoryToExhibitionVendorDao = DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>();
                var exhibitionVendorDao = DaoFactory.CreateDao<IExhibitionVendorDao>();
                var exhibitionVendorSpecialDao = DaoFactory.CreateDao<IExhibitionVendorSpecialDao>();

                // Every write below shares this scope; if any step throws, Complete is not reached
                // and the whole restore rolls back, including the archive removal.
                using (var transaction = new TransactionScope())
                {
                    // Set before the article is written, so the restored row is stored with the
                    // flag set.
                    articleEntityDto.Article.SearchContentModified = true;
                    _articleService.RestoreArchivedArticle(articleEntityDto.Article);
                    // These child lists are saved with their ids unchanged and nothing else in the
                    // DTO is remapped to them; a null list is skipped.
                    SaveChildEntities(articleCustomPropertyDao, articleEntityDto.ArticleCustomProperty);
                    SaveChildEntities(articleRatingDao, articleEntityDto.ArticleRating);
                    SaveChildEntities(articleAuthorDao, articleEntityDto.ArticleAuthor);
                    SaveChildEntities(contentLocationDao, articleEntityDto.ContentLocation);
                    SaveChildEntities(articleParameterDao, articleEntityDto.ArticleParameter);
                    SaveArticleSections(articleEntityDto, articleSectionParameterDao, articleResourceAttributeDao, articleCommentDao);
                    SaveArticleFixedUrl(articleEntityDto, fixedUrlDao, fixedUrlSettingDao, legacyFixedUrlDao);
                    SaveArticleContentToContent(articleEntityDto, contentToContentDao, contentToContentSettingstDao);
                    SaveArticleExhibitions(articleEntityDto, exhibitionDao, exhibitionCategoryDao, exhibitionCategoryToExhibitionVendorDao, exhibitionVendorDao, exhibitionVendorSpecialDao);
                    // Comes after every restore step, so the archive record goes only in the same
                    // scope that wrote the live article and its children.
                    _archivedArticleService.RemoveRestoredArticle(articleEntityDto.Article.Id);
                    transaction.Complete();
                }
            }
        }

        /// <summary>
        /// Each link is inserted under a new identity and its settings are moved onto it. For
        /// example, take a link with Id 42 and two settings with ContentToContentId 42: the
        /// settings are gathered, Id becomes 0, the restore call leaves a new Id such as 97, and
        /// both settings are saved with 97.
        /// </summary>
        private void SaveArticleContentToContent(ArticleRestoreEntityDto articleEntityDto, IContentToContentDao contentToContentDao, IContentToContentSettingDao contentToContentSettingsDao)
        {
            if (articleEntityDto.ContentToContent != null)
            {
                foreach (var contentToContent in articleEntityDto.ContentToContent)
                {
                    // ToList fixes the match against the old Id now; a deferred Where would be
                    // evaluated after the Id is reset to 0 and would match the wrong settings. If
                    // the DTO has no settings list this stays null, and the later ForEach and save
                    // do nothing.
                    var contentToContentSettings = articleEntityDto.ContentToContentSetting?.Where(x => x.ContentToContentId == contentToContent.Id).ToList();

                    //saves new content to content
                    contentToContent.Id = 0;
                    contentToContentDao.RestoreContentToContent(contentToContent);

                    var newContentToContentId = contentToContent.Id;

                    contentToContentSettings?.ForEach(x => x.ContentToContentId = newContentToContentId);
                    
                    //saves new content to content setting
                    SaveChildEntities(contentToContentSettingsDao, contentToContentSettings);
                }
            }
        }

        /// <summary>
        /// Uses the same re-keying as the content links, but for two dependant lists: settings and
        /// legacy URLs matched by the old FixedUrlId are both moved to the new Id before saving,
        /// and either list may be null.
        /// </summary>
        private void SaveArticleFixedUrl(ArticleRestoreEntityDto articleEntityDto, IFixedUrlDao fixedUrlDao, IFixedUrlSettingDao fixedUrlSettingstDao, ILegacyFixedUrlDao legacyFixedUrlsDao)
        {
            if (articleEntityDto.FixedUrl != null)
            {
                foreach (var fixedUrl in articleEntityDto.FixedUrl)
                {
                    // Both filters are materialised with ToList now, before fixedUrl.Id is reset
                    // to 0.
                    var fixedUrlSettings = articleEntityDto.FixedUrlSetting?.Where(x => x.FixedUrlId == fixedUrl.Id).ToList();
                    var legacyFixedUrls = articleEntityDto.LegacyFixedUrl?.Where(x => x.FixedUrlId == fixedUrl.Id).ToList();

                    //saves new fixed url
                    fixedUrl.Id = 0;
                    fixedUrlDao.Save(fixedUrl);

                    var newFixedUrlId = fixedUrl.Id;

                    fixedUrlSettings?.ForEach(x => x.FixedUrlId = newFixedUrlId);
                    legacyFixedUrls?.ForEach(x => x.FixedUrlId = newFixedUrlId);

                    //saves new fixed url settings
                    SaveChildEntities(fixedUrlSettingstDao, fixedUrlSettings);

                    //saves new legacy fixed urls
                    SaveChildEntities(legacyFixedUrlsDao, legacyFixedUrls);
                }
            }
        }

        /// <summary>
        /// Exhibitions and exhibition vendors go to their restore calls without any id reset, and
        /// vendor specials are saved unchanged inside the vendor branch, so specials are saved only
        /// when ExhibitionVendor is non-null. Exhibition categories instead get new ids, and their
        /// category-to-vendor links are re-keyed from the old category Id to the new one.
        /// </summary>
        private void SaveArticleExhibitions(ArticleRestoreEntityDto articleEntityDto, IExhibitionDao exhibitionDao, IExhibitionCategoryDao exhibitionCategoryDao, IExhibitionCategoryToExhibitionVendorDao exhibitionCategoryToExhibitionVendorsDao, IExhibitionVendorDao exhibitionVendorDao, IExhibitionVendorSpecialDao exhibitionVendorSpecialDao)
        {
            if (articleEntityDto.Exhibition != null)
            {
                foreach (var exhibition in articleEntityDto.Exhibition)
                {
                    exhibitionDao.RestoreExhibition(exhibition);
                }
            }

            if (articleEntityDto.ExhibitionVendor != null)
            {
                foreach (var exhibitionVendor in articleEntityDto.ExhibitionVendor)
                {
                    exhibitionVendorDao.RestoreExhibitionVendor(exhibitionVendor);
                }

                //saves new exhibition vendor specials
                SaveChildEntities(exhibitionVendorSpecialDao, articleEntityDto.ExhibitionVendorSpecial);
            }

            if (articleEntityDto.ExhibitionCategory != null)
            {
                foreach (var exhibitionCategory in articleEntityDto.ExhibitionCategory)
                {
                    // Links are picked by the old category Id before it is reset; afterwards only
                    // their ExhibitionCategoryId is rewritten, and their vendor ids are left as
                    // they are.
                    var exhibitionCategoryToExhibitionVendors = articleEntityDto.ExhibitionCategoryToExhibitionVendor?.Where(x => x.ExhibitionCategoryId == exhibitionCategory.Id).ToList();

                    //saves new exhibition category
                    exhibitionCategory.Id = 0;
                    exhibitionCategoryDao.Save(exhibitionCategory);

                    var newExhibitionCategoryId = exhibitionCategory.Id;

                    exhibitionCategoryToExhibitionVendors?.ForEach(x => x.ExhibitionCategoryId = newExhibitionCategoryId);

                    //saves new exhibition category to exhibition vendors
                    SaveChildEntities(exhibitionCategoryToExhibitionVendorsDao, exhibitionCategoryToExhibitionVendors);
                }
            }
        }

        /// <summary>
        /// Rebuilds the section tree two levels deep. Each section's comments, parameters and
        /// resources are matched by the old section Id, the section is saved, and they are moved to
        /// its new Id. Each resource is then inserted with a new Id, and its attributes are moved
        /// onto it.
        /// </summary>
        private void SaveArticleSections(ArticleRestoreEntityDto articleEntityDto, ArticleSectionParameterDao articleSectionParameterDao, IArticleResourceAttributeDao articleResourceAttributeDao, IArticleCommentDao articleCommentDao)
        {
            if (articleEntityDto.ArticleSection != null)
            {
                foreach (var articleSection in articleEntityDto.ArticleSection)
                {
                    var articleComments = articleEntityDto.ArticleComment?.Where(x => x.ArticleSectionId == articleSection.Id).ToList();
                    var articleResources = articleEntityDto.ArticleResource?.Where(x => x.ArticleSectionId == articleSection.Id).ToList();
                    var articleSectionParameters = articleEntityDto.ArticleSectionParameter?.Where(x => x.ArticleSectionId == articleSection.Id).ToList();

                    //saves new article section
                    _articleService.SaveArticleSectionWithIdentity(articleSection);

                    // Unlike the other re-keyed rows, the section's Id is not cleared before
                    // SaveArticleSectionWithIdentity; whatever Id that call leaves is taken as the
                    // new key.
                    var newArticleSectionId = articleSection.Id;

                    articleComments?.ForEach(x => x.ArticleSectionId = newArticleSectionId);
                    articleSectionParameters?.ForEach(x => x.ArticleSectionId = newArticleSectionId);

                    //saves new article comments
                    SaveChildEntities(articleCommentDao, articleComments);

                    //saves new articleSectionParameters
                    SaveChildEntities(articleSectionParameterDao, articleSectionParameters);

                    //saves new articleResources
                    if (articleResources != null)
                    {
                        // For example, take resource 7 under old section 3, with attributes
                        // pointing at 7: once the section is saved as 12 and the resource as 30,
                        // the resource carries section 12 and its attributes carry resource 30.
                        foreach (var articleResource in articleResources)
                        {
                            var articleResourceAttributes = articleEntityDto.ArticleResourceAttribute?.Where(x => x.ArticleResourceId == articleResource.Id).ToList();

                            //saves new articleResource
                            articleResource.Id = 0;
                            articleResource.ArticleSectionId = newArticleSectionId;
                            _articleService.SaveArticleResource(articleResource);

                            var newArticleResourceId = articleResource.Id;

                            articleResourceAttributes?.ForEach(x => x.ArticleResourceId = newArticleResourceId);

                            //saves new articleResourceAttributes
                            SaveChildEntities(articleResourceAttributeDao, articleResourceAttributes);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves each entity through a DAO typed for it, in enumeration order and with keys as they
        /// currently stand; a null sequence does nothing, so callers can pass the null results of
        /// the ?. filters straight in.
        /// </summary>
        private void SaveChildEntities<T1, T2>(T1 dao, IEnumerable<T2> childEntities) where T1 : IDao<T2> where T2 : EntityBase, new()
        {
            if (childEntities != null)
            {
                foreach (var childEntity in childEntities)
                {
                    dao.Save(childEntity);
                }
            }
        }

        /// <summary>
        /// Reverses a restore for one article. Author names are joined with commas and no spaces,
        /// so authors X and Y give "X,Y" and no authors give an empty string. The live article and
        /// its relations are then removed and the archive entry saved, with both flags set.
        /// </summary>
        public void RearchiveArticle(Article article)
        {
            var articleAuthors = _articleService.GetAuthorsByArticle(article.Id).Select(x => x.FullName).ToList();

            var archivedArticle = new ArchivedArticle
            {
                ArticleId = article.Id,
                Title = article.Title,
                Authors = string.Join(",", articleAuthors),
                SiteId = article.SiteId,
                ArticleTypeId = article.TypeId,
                IsRestore = true,
                IsRestoreError = true
            };

            // The removal and the archive save commit together; if either throws, Complete is
            // skipped and neither takes effect.
            using (var tran = new TransactionScope())
            {
                _articleService.RemoveArchivedArticleAndRelations(article.Id);
                _archivedArticleService.SaveArchivedArticle(archivedArticle);
                tran.Complete();
            }
        }
    }
}
