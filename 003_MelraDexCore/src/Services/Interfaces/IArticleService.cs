/*
 * Declares the article service contract: reading, saving and deleting articles with their
 * sections, resources, settings, ratings, comments, authors, types and custom properties, plus
 * templates, cross-site and product lookups, and archiving hooks. Two Article types meet here: the
 * data entity, reached through the alias, and the web DTO, which is always written with its full
 * namespace. Paging comes in several styles, either page number and size, start and end row
 * indexes, or a batch size with a start row, so callers must match the overload they call.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Web.UI.Articles;
using Article = MelraDex.Core.Data.Entities.Article;

namespace MelraDex.Core.Services.Interfaces
{
    public interface IArticleService
    {
        /// <summary>
        /// Without the full name, the bare Article would resolve through the alias to the data
        /// entity and change which type this method saves.
        /// </summary>
        void SaveArticleConfigurationEntity(MelraDex.Core.Web.Dto.Articles.Article article);

        MelraDex.Core.Web.Dto.Articles.Article GetArticleConfigurationEntity(int articleId);

        ArticleSettingCollection GetArticleSettings(int articleTemplateId);

        Article GetArticle(int articleId);

        /// <summary>
        /// Simplest GetArticles overload: it filters by site, one article type and the template
        /// flag, and takes no paging parameters.
        /// </summary>
        ArticleCollection GetArticles(int siteId, int articleTypeId, bool isArticleTemplate);

        /// <summary>
        /// startIndex and endIndex are nullable, and articleTypeIds is a List&lt;int&gt;, so one
        /// call can cover several article types.
        /// </summary>
        ArticleCollection GetArticles(int siteId, string sortBy, int? startIndex, int? endIndex, bool isArticleTemplate, int featuredLevel, List<int> articleTypeIds);                

        /// <summary>
        /// Pages by pageNumber and pageSize rather than row indexes; the nullable filters accept
        /// null, sortBy and sortOrder are strings, and deleted is a plain bool that must always be
        /// given.
        /// </summary>
        ArticleCollection GetArticles(int siteId, int? articleTypeId, bool isArticleTemplate, string title, DateTime? startDate, DateTime? endDate, int? featuredLevel, int? authorId, int pageNumber, int pageSize, bool? enabled, bool? publishedOnly, string sortBy, string sortOrder, bool deleted);

        /// <summary>
        /// Pages by a batch size and a starting row, with contentBased as an extra switch beside
        /// the template flag.
        /// </summary>
        ArticleCollection GetArticles(int siteId, int batchSize, int startRowIndex, bool isArticleTemplate, bool contentBased);

        /// <summary>
        /// Pages by start and end row index for one article type, and has no template flag.
        /// </summary>
        ArticleCollection GetArticles(int siteId, int articleTypeId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// articleSectionId is nullable here, in GetArticleCommentNodeCollection and in
        /// GetArticleRatingByUserId, so callers may leave out the section.
        /// </summary>
        int GetArticleRating(int articleId, int? articleSectionId);

        ArticleCommentNodeCollection GetArticleCommentNodeCollection(int articleId, int? articleSectionId);

        ArticleTypeParameterCollection GetArticleTypeParameters(int articleTypeId);

        ArticleTypeParameter GetArticleTypeParameter(int articleTypeId, ParameterType articleParameterType);

        void AddArticleRating(ArticleRating rating);

        /// <summary>
        /// Comments are saved as ArticleComment but read back as ArticleCommentInformation, and
        /// deleted by a single comment id.
        /// </summary>
        void SaveArticleComment(ArticleComment comment);

        ArticleCommentInformation GetArticleComment(int commentId);

        void DeleteArticleComment(int articleCommentId);

        ArticleTypeCollection GetArticleTypes(int siteId);

        ArticleType GetArticleTypeAssociatedWithPage(int pageId);

        ArticleType GetArticleType(int articleTypeId);

        ArticleSection GetArticleSection(int articleSectionId);

        void SaveArticleTypeParameter(ArticleTypeParameter parameter);

        void SaveArticleTypeParameters(ArticleTypeParameterCollection parameters);

        /// <summary>
        /// Saves the entity alone; the long SaveArticle overload below takes the related data in
        /// the same call.
        /// </summary>
        void SaveArticle(Article article);

        void DeleteArticle(int articleId, int siteId);

        void SaveArticleSection(ArticleSection articleSection);

        ArticleSectionCollection GetArticleSections(int articleId);

        /// <summary>
        /// Content ids and article types arrive as strings here, while GetArticleCollection below
        /// takes the same filters as List&lt;int&gt; plus a nullable siteId.
        /// </summary>
        ArticleCollection GetContentArticlesByContentIdsFeaturedLevelsArticleTypes(ContentType contentType, string contentIds, int featuredLevel, string articleTypes, bool isArticleTemplate);

        ArticleCommentInformationCollection GetArticleComments(int articleId, int startIndex, int endIndex, DateTime? startDate, DateTime? endDate);

        ArticleCommentInformationCollection GetArticleCommentByDate(DateTime? startDate, DateTime? endDate);

        AuthorCollection GetAuthors(int siteId);

        AuthorCollection GetEnabledAuthors(int siteId);

        AuthorCollection GetAuthorsByArticle(int articleId);

        /// <summary>
        /// Takes a list of author ids, so the articles of several authors come back in one
        /// collection.
        /// </summary>
        ArticleCollection GetArticleByAuthorId(List<int> authorIds, bool isArticleTemplate);

        /// <summary>
        /// An author is saved together with a FixedUrl in one call.
        /// </summary>
        void SaveAuthor(Author author, FixedUrl fixedUrl);

        Author GetAuthor(int authorId);

        ArticleCollection GetArticleCollection(ContentType contentType, List<int> contentIds, int featuredLevel, List<int> articleTypes, bool isArticleTemplate, int? siteId);

        int GetFeaturedIdentifier(bool levelNone, bool level1, bool level2, bool level3);

        ArticleRating GetArticleRatingByUserId(int articleId, int userId, int? articleSectionId);

        /// <summary>
        /// Gets the list of resources for the article.
        /// </summary>
        /// <param name="sectionId"></param>
        /// <returns></returns>
        ResourceInformationCollection GetArticleResourceInformation(int sectionId);

        /// <summary>
        /// templateArticleId names a second article that serves as the template, and isClone is a
        /// separate switch.
        /// </summary>
        void ApplyArticleTemplate(int articleId, int templateArticleId, bool isClone);

        ArticleResource GetArticleResourceBySectionIdAndTemplateParentResourceId(int sectionId, int templateParentResourceId);

        ArticleSectionCollection GetArticleTemplateSections(int pageId);

        void SaveArticleSetting(ArticleSetting setting);

        void SaveArticleType(ArticleType articleType);

        /// <summary>
        /// Authors, external URL, settings, template flags, site, fixed URL text, default flag,
        /// custom properties, location and tags all come with the article in this one call.
        /// </summary>
        void SaveArticle(Article article, AuthorCollection articleAuthors, Url externalUrl, ArticleSettingCollection settings, bool useTemplate, bool isArticleTemplate, int siteId, string fixedUrlText, bool isDefaultArticle, ArticleCustomPropertyCollection articleCustomPropertyCollection, GeoLocation articleLocation, TagInformation articleTagInformation);

        /// <summary>
        /// Every argument is a string, including articleId, commentId and siteId, so callers
        /// convert numeric ids to text first; toEmails is also one string.
        /// </summary>
        void SendEmailToFriend(string fromEmail, string toEmails, string emailText, string name, string articleId, string commentId, string siteId, string emailToFriendMessage, string url);

        /// <summary>
        /// Each Delete method from here to DeleteArticles takes only a siteId and works on a whole
        /// site; DeleteArticleComments here is not the same as DeleteArticleComment above, which
        /// takes one comment id.
        /// </summary>
        void DeleteArticleComments(int siteId);

        void DeleteArticleParameters(int siteId);

        void DeleteArticleRatings(int siteId);

        void DeleteArticleResourceAttributes(int siteId);

        void DeleteArticleResourceSettings(int siteId); 

        void DeleteArticleResource(int siteId);

        void DeleteArticleSectionSettingsBySiteId(int siteId);

        void DeleteArticleSections(int siteId);

        void DeleteArticleSettings(int siteId);

        void DeleteArticleTypeParameters(int siteId);

        void DeleteArticleTypes(int siteId);

        void DeleteArticleAuthors(int siteId);

        void DeleteAuthors(int siteId);

        void DeleteArticles(int siteId);

        /// <summary>
        /// The result is keyed by ArticleType with one int per type, for a single product.
        /// </summary>
        Dictionary<ArticleType, int> GetRelatedArticleTypes(int productId);

        ArticleCollection GetArticles(int articleTypeId, int contentTypeId, int contentId);

        ArticleResourceCollection GetArticleResources(int articleId, ResourceType resourceType);

        /// <summary>
        /// The video length comes back as a String, not a number or TimeSpan.
        /// </summary>
        String GetVideoLength(int articleId);

        CustomPropertyCollection GetCustomProperties(int siteId);

        /// <summary>
        /// Overload that selects custom properties by a list of ids instead of by site.
        /// </summary>
        CustomPropertyCollection GetCustomProperties(List<int> customPropertyIdList);

        void DeleteCustomProperties(int siteId);

        ArticleCustomPropertyCollection GetArticleCustomProperties(int articleId);

        /// <summary>
        /// Takes a siteId, like the site-wide deletes above, and not a single custom property id.
        /// </summary>
        void DeleteArticleCustomProperty(int siteId);

        void SaveArticleCustomProperty(ArticleCustomProperty articleCustomProperty);
        /// <summary>
        /// Unlike the void Save methods around it, this returns a bool to the caller.
        /// </summary>
        bool SaveCustomProperty(CustomProperty customProperty);

        CustomProperty GetCustomProperty(int customPropertyId);

        /// <summary>
        /// Deletes by customPropertyId, whereas DeleteCustomProperties takes a siteId.
        /// </summary>
        void DeleteCustomProperty(int customPropertyId);

        ArticleCollection GetFilteredArticles(int siteId, string search, int numberOfItems);

        bool IsDefaultArticleAssociatedWithArticleType(int articleTypeId);

        /// <summary>
        /// Row-index paged variant of GetAuthors(siteId).
        /// </summary>
        AuthorCollection GetAuthors(int siteId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// The caller passes the current type and template ids along with the new ones, so it must
        /// know both pairs for the articles it passes.
        /// </summary>
        void ChangeArticleType(
           int newArticleTypeId,
           int newArticleTemplateId,
           int oldArticleTypeId,
           int oldArticleTemplateId,
           ArticleCollection articles);

        /// <summary>
        /// Product and article type ids come as strings, and a GeoLocation goes with them; the
        /// overload below leaves out the article types.
        /// </summary>
        ProductArticleInformationCollection GetProductArticleCountForArticleTypes(string productIds, string articleTypeIds, GeoLocation geoLocation);

        ProductArticleInformationCollection GetProductArticleCountForArticleTypes(string productIds, GeoLocation geoLocation);

        AuthorCollection GetAuthorsByAuthorIdOrFirstNameOrLastName(int siteId, int? authorId, string firstName, string lastName, int startRowIndex, int endRowIndex);

        /// <summary>
        /// Filters arrive as one ArticleListQueryParameter object, with isRandomized and pageSize
        /// given separately.
        /// </summary>
        ListArticleInformationCollection GetArticleCollection(ArticleListQueryParameter parameter, bool isRandomized, int pageSize);

        /// <summary>
        /// articleIds is a single string, and the NameValueCollection carries the list display
        /// settings.
        /// </summary>
        ArticleCustomPropertyCollection GetArticleCustomProperties(string articleIds, NameValueCollection articleListDisplaySetting);

        ArticleTypeCollection GetArticleTypes(string articleIds);

        AuthorInformationCollection GetAuthorInformation(string articleIds);

        bool IsLocalizedArticle(Article article, GeoLocation geoLocation);

        Article CloneArticle(int articleId, int articleTypeId);

        /// <summary>
        /// Cross-site lookups come in two forms: this one by start and end index, and the next by
        /// search text with a count.
        /// </summary>
        ArticleCollection GetCrossSiteArticles(int siteId, int targetSiteId, int startIndex, int endIndex);

        ArticleCollection GetCrossSiteArticles(int siteId, int targetSiteId, string searchText, int numberOfArticles);

        ArticleResourceAttributeCollection GetArticleResourceAttributes(EntityBase resource);

        ArticleCollection GetUnindexedArticlesWithPaging(int siteId, int startIndex, int endIndex);

        /// <summary>
        /// GeoLocation overload of GetArticle; IsLocalizedArticle takes the same pair of article
        /// and location.
        /// </summary>
        Article GetArticle(int articleId, GeoLocation geoLocation);

        /// <summary>
        /// Takes two dates and returns one string.
        /// </summary>
        string ConvertDateFormat(DateTime startDate, DateTime endDate);

        /// <summary>
        /// The default of true belongs to this interface: C# binds optional-parameter defaults from
        /// the static type at compile time, so a call through IArticleService gets true even if the
        /// implementing method declares another default.
        /// </summary>
        bool ApplyArticleDisplayLogic(Article article, bool checkArticleEnableStatus = true);
        void UpdateSearchContentModifiedArticlesByVendor(int vendorId);

        ReviewTypeCollection GetReviewTypesWithForms(int siteId);

        ArticleTypeTemplateCollection GetArticleTypeTemplates(int articleTypeId);

        ArticleCollection GetProductReviewsByProductId(int productId, int startIndex, int endIndex, int siteId);

        ArticleCollection GetArticlesForSiteWithPaging(int siteId, int pageNumber, int pageSize);

        void UpdateArchivedByArtcle(DateTime lastRunDate);

        /// <summary>
        /// Pages by the last processed article id and a limit, not by row index, so callers pass
        /// the last id they handled.
        /// </summary>
        List<int> GetArchivingArticleIdsList(int lastProcessedArticleId, int articleLimit);

        void RemoveArchivedArticleAndRelations(int articleId);

        /// <summary>
        /// The return type is written relative to MelraDex.Core because its namespace is not among
        /// the using directives.
        /// </summary>
        Data.Dto.Sync.ArticleSync.ArticleSyncDto GetArticleHierarchyForArchiveService(int articleId);

        /// <summary>
        /// Takes the data entity, while IArticleRestoreService.RestoreArchivedArticle takes an
        /// ArticleRestoreEntityDto.
        /// </summary>
        void RestoreArchivedArticle(MelraDex.Core.Data.Entities.Article article);

        void ResetNonArchivableArticles();

        ArticleCollection GetArticlesByArticleIds(string articleIds);

        void UpdateArticleArchiveStatus(int articleId);

        bool CheckArticleEnabledStatus(MelraDex.Core.Data.Entities.Article article);

        void SaveArticleSectionWithIdentity(ArticleSection articleSection);

        /// <summary>
        /// Article type ids and search option ids arrive as strings, beside an int count, an
        /// articleId and the allArticles switch.
        /// </summary>
        ArticleCollection GetArticlesByArticleTypeAndSearchOptions(int number, int articleId, string articleTypeIds, string searchoptionIds, int siteId,bool allArticles);

        /// <summary>
        /// Gets the article custom property for the Article
        /// </summary>
        /// <param name="articleIdList">Ids of the articles</param>
        /// <param name="customPropertyName">custom property name</param>
        /// <returns> article custom property collection</returns>
        ArticleCustomPropertyCollection GetArticleCustomPropertyByNameArticleIdList(String articleIdList, string customPropertyName);
    }
}
