/*
 * Covers four jobs for articles: deciding whether an article is live, feeding articles to the
 * search index, building randomized article lists, and creating or updating review articles from
 * submitted form fields. GenerateReviewArticle is the main path. It looks up the review type, its
 * article type template and the template article. Then, inside one transaction, it saves the
 * article's basic fields, copies the template's sections and a default region for a new article,
 * and saves product and vendor links, metadata, the author and custom properties. Last, it writes
 * section text. Form fields are matched by their FieldText against section names, property names
 * and the product and vendor field names, so those names must agree exactly. Every step after the
 * basic save needs the article Id that the basic save assigns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Transactions;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Web.UI;
using MelraDex.Core.Web.UI.Articles;
using CustomProperty = MelraDex.Core.Data.Entities.CustomProperty;
using FieldInfo = MelraDex.Core.Data.CompositeEntities.FieldInfo;
using FieldInfoCollection = MelraDex.Core.Data.Collections.FieldInfoCollection;
using MainConfigurationArticle = MelraDex.Core.Web.Dto.Articles.Article;
using Article = MelraDex.Core.Data.Entities.Article;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Served as the service that supports operation regarding Article.
    /// </summary>
    public partial class ArticleService : ServiceBase, IArticleService
    {
        #region Article

        /// <summary>
        /// Determine whether the article is in enable status 
        /// </summary>
        /// <param name="article">Article instance</param>
        /// <returns>True for enabled, False for disabled</returns>
        public bool CheckArticleEnabledStatus(Article article)
        {
            // The check uses the server's local clock, so StartDate and EndDate are compared as
            // local times.
            var currtDateTime = DateTime.Now;
            var status = article.Enabled;
            DateTime? startTime = null;
            DateTime? endTime = null;
            if (article.StartDate != null)
            {
                startTime = article.StartDate.Value;
            }
            if (article.EndDate != null)
            {
                // One day is added so the end date counts as inclusive. An EndDate at midnight of
                // day N gives a cut-off at midnight of day N+1, so the article stays enabled for
                // all of day N.
                endTime = article.EndDate.Value.AddDays(1);
            }

            // An unpublished article is disabled whatever its dates are.
            if (!article.Published)
            {
                status = false;
            }
            else if (startTime == null && endTime == null)
            {
                // A published article with no start or end date is always enabled.
                status = true;
            }
            else
            {
                // Before the start time the article is disabled. The start is inclusive, so at
                // exactly startTime the article is enabled.
                if (startTime != null && currtDateTime < startTime)
                {
                    status = false;
                }
                else if (endTime != null && currtDateTime >= endTime)
                {
                    // The end is exclusive after the one-day shift, so at exactly endTime the
                    // article is already disabled.
                    status = false;
                }
                else if (startTime != null && endTime != null && (currtDateTime >= startTime && currtDateTime < endTime))
                {
                    // Both dates are set and the current time falls in the half-open window
                    // [start, end).
                    status = true;
                }
                else if (startTime != null && currtDateTime >= startTime && endTime == null)
                {
                    // Only a start date is set and it has passed, so the article stays enabled
                    // with no end.
                    status = true;
                }
                else if (endTime != null && currtDateTime < endTime && startTime == null)
                {
                    // Only an end date is set and it has not been reached.
                    status = true;
                }
            }

            // Every published case with a date is settled by one of the branches above, so the
            // result depends only on Published and the date window.
            return status;
        }

        //Article List Query Operation

        /// <summary>
        /// Gets articles to index in search provider.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        /// <returns>The articles to index</returns>
        public ArticleCollection GetArticlesToIndexInSearchProvider(int siteId, int batchSize)
        {
            // The DAO picks the articles and applies the batch size; this method only forwards the
            // site and the size.
            return DaoFactory.CreateDao<IArticleDao>().GetArticlesToIndexInSearchProvider(siteId, batchSize);
        }


        /// <summary>
        /// Gets the cross posted articles to index in search provider.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="batchSize">Size of the batch.</param>
        /// <param name="startTime">The start time.</param>
        /// <returns>The cross posted articles</returns>
        public ArticleCollection GetCrossPostedArticlesToIndexInSearchProvider(int siteId, int batchSize,
                                                                               DateTime startTime)
        {
            // startTime is passed straight to the DAO, which uses it to select the cross-posted
            // articles.
            return
                DaoFactory.CreateDao<IArticleDao>().GetCrossPostedArticlesToIndexInSearchProvider(siteId, batchSize,
                                                                                                  startTime);
        }



        /// <summary>
        /// Mark articles as search content modified which are associated to given vendor.
        /// </summary>
        /// <param name="vendorId">Associated vendor id</param>
        public void UpdateSearchContentModifiedArticlesByVendor(int vendorId)
        {
            // Each DAO call updates at most batchSize rows. The loop repeats until a call reports
            // zero or fewer affected rows, so a vendor linked to 25,000 articles takes three
            // updating calls and one final call.
            int batchSize = 10000;
            var dao = DaoFactory.CreateDao<IArticleDao>();
            var rowcount = dao.UpdateSearchContentModifiedArticlesByVendor(vendorId, batchSize);
            while (rowcount > 0)
            {
                rowcount = dao.UpdateSearchContentModifiedArticlesByVendor(vendorId, batchSize);
            }
        }
        /// <summary>
        /// Mark articles as search content modified which are associated to given product.
        /// </summary>
        /// <param name="productId">Associated product id</param>
        public void UpdateSearchContentModifiedArticlesByProduct(int productId)
        {
            // This works the same way as the vendor version, keyed by product id instead.
            int batchSize = 10000;
            var dao = DaoFactory.CreateDao<IArticleDao>();
            var rowcount = dao.UpdateSearchContentModifiedArticlesByProduct(productId, batchSize);
            while (rowcount > 0)
            {
                rowcount = dao.UpdateSearchContentModifiedArticlesByProduct(productId, batchSize);
            }
        }
        /// <summary>
        /// Gets the randomize article collection.
        /// </summary>
        /// <param name="parameter">Query parameter.</param>
        /// <param name="pageSize">Size of the page to randomly order the results within</param>
        /// <returns>List of Article information</returns>
        public ListArticleInformationCollection GetRandomizeArticleCollection(ArticleListQueryParameter parameter, int pageSize)
        {
            // The result holds the manually chosen articles first, then randomly picked ones, up
            // to MaxNumberOfArticles in all. parameter.MaxNumberOfArticles must have a value. Only
            // articles returned by the DAO's randomized query can appear in the result.
            IArticleDao dao = this.DaoFactory.CreateDao<IArticleDao>();
            ListArticleInformationCollection articleInformation = new ListArticleInformationCollection();
            ListArticleInformationCollection articleCollection = dao.GetRandomizedArticleCollection(parameter);
            // Manual ids are taken in their given order. An id that is not in the backend result
            // is dropped without error.
            for (int index = 0; index < parameter.ManualArticleIds.Count; index++)
            {
                var articleData = articleCollection.FirstOrDefault(a => a.Article.Id == parameter.ManualArticleIds[index]);
                if (articleData != null)
                {
                    articleInformation.Add(articleData);
                }
            }
            // This is the number of slots left for random picks. For example, Max 5 with 2 manual
            // articles found leaves 3. If it is zero or negative, no random indexes are drawn.
            int newArticleCount = parameter.MaxNumberOfArticles.Value - articleInformation.Count;
            int countArticlesInBackendQuery = articleCollection.Count;
            int countArticlesInManualArticle = articleInformation.Count;
            var randomArticleIndexes = new List<int>();
            if (countArticlesInBackendQuery > 0 && newArticleCount > 0)
            {

                //Get unique random numbers
                var random = new Random();
                // This draws indexes in [0, countArticlesInBackendQuery). An index is rejected if
                // it was already drawn or if its article is already among the manual picks, so
                // every accepted index is unique and new.
                while (randomArticleIndexes.Count != newArticleCount)
                {
                    int randomNumber = random.Next(0, countArticlesInBackendQuery);

                    if (!randomArticleIndexes.Contains(randomNumber) && !articleInformation.Contains(articleCollection[randomNumber]))
                        randomArticleIndexes.Add(randomNumber);

                    //Check whether number of aqurier articles in backend is less than no of articles required.
                    //if so exit the loop after adding all available articles.
                    if (newArticleCount > countArticlesInBackendQuery - countArticlesInManualArticle && randomArticleIndexes.Count == countArticlesInBackendQuery - countArticlesInManualArticle)
                        break;
                }
                // The needed count is capped at what the backend returned. For example, 10 needed
                // with 4 available becomes 4.
                newArticleCount = newArticleCount > countArticlesInBackendQuery ? countArticlesInBackendQuery : newArticleCount;
                // A pageSize of 0, or one larger than the number of picks, makes the whole pick
                // set a single page.
                pageSize = (pageSize > newArticleCount || pageSize == 0) ? newArticleCount : pageSize;
                pageSize = (pageSize > countArticlesInBackendQuery) ? countArticlesInBackendQuery : pageSize;
                // Each full block of pageSize indexes is sorted ascending, so the articles in a
                // page keep their backend query order while the random draw decides which ones
                // appear. For example, 6 picks with no manual articles and pageSize 3 sorts
                // indexes 0–2 and 3–5, then stops at i=6. A trailing partial block is left
                // unsorted.
                for (int i = 0; i + pageSize <= (newArticleCount - countArticlesInManualArticle); i += pageSize)
                {
                    randomArticleIndexes.Sort(i, pageSize, Comparer<int>.Default);
                }
            }
            // Picks are appended after the manual articles in the order of the (partly sorted)
            // index list, and any article already present is skipped.
            foreach (var index in randomArticleIndexes)
            {
                if (!articleInformation.Contains(articleCollection[index]))
                {
                    articleInformation.Add(articleCollection[index]);
                }
            }
            return articleInformation;
        }

        #endregion Article

        #region Review

        /// <summary>
        /// Gets the public preview URL.
        /// </summary>
        /// <param name="fixedUrl">The fixed URL.</param>
        /// <returns>Public preview URL</returns>
        public string GetPublicPreviewUrl(FixedUrl fixedUrl)
        {
            // The site's primary alias is used. Without one, the first alias of the site is taken,
            // and First() throws if the site has no aliases.
            var siteService = ServiceFactory.CreateService<SiteService>();
            HttpAlias primaryHttpAlias = siteService.GetPrimaryHttpAlias(fixedUrl.SiteId);
            if (primaryHttpAlias == null)
                primaryHttpAlias = siteService.GetHttpAliasCollectionBySiteId(fixedUrl.SiteId).First();
            Site site = siteService.GetSite(fixedUrl.SiteId);
            string fixedUrlForPreview = null;
            if (site.IsHttps)
                fixedUrlForPreview = "https://" + primaryHttpAlias.HttpAliasName + fixedUrl.Url + "?" + "arev=true";
            else
                fixedUrlForPreview = "http://" + primaryHttpAlias.HttpAliasName + fixedUrl.Url + "?" + "arev=true";
            return fixedUrlForPreview;
        }



        /// <summary>
        /// Generates the review article.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="reviewTypeId">The review type id.</param>
        /// <param name="formData">The submitted form data.</param>
        /// <param name="fieldInformationCollection">The field information collection.</param>
        /// <param name="isCreateRegisteredUserForAuthor">if set to <c>true</c> [is create registered user for author].</param>
        /// <param name="profileEditUrl">The profile edit URL.</param>
        /// <returns>System generated article id</returns>
        public int GenerateReviewArticle(int? articleId, int reviewTypeId, FieldInfoCollection formData, PublicUserFieldInformationCollection fieldInformationCollection, bool isCreateRegisteredUserForAuthor, string profileEditUrl)
        {

            // These three lookups run before the transaction and chain together: the review type
            // gives the template id, which gives the template article whose Id is saved as the
            // article's template.
            ReviewType reviewType = GetReviewTypeByReviewTypeId(reviewTypeId);
            ArticleTypeTemplate articleTypeTemplate = GetArticleTypeTemplate(reviewType.ArticleTypeTemplateId);
            Article reviewTemplate = GetArticle(articleTypeTemplate.TemplateId);
            Article article = null;

             // None of the saves below commit unless Complete is reached. An exception anywhere in
             // the block leaves the scope incomplete, so disposing it rolls everything back.
             using (var scope = new TransactionScope())
            {
                // With an id, the existing article is loaded and updated. Without one, article
                // stays null and SaveBasicReviewArticleDetails creates a new one.
                if (articleId.HasValue)
                {
                    article = DaoFactory.CreateDao<IArticleDao>().GetById(articleId.Value);
                }

                // This call assigns article.Id for a new article, and every later step in the
                // block depends on that Id.
                article = SaveBasicReviewArticleDetails(reviewType.SiteId, articleTypeTemplate.ArticleTypeId,
                                                        reviewTemplate.Id, formData, article);
                // Only a new article gets template sections copied and a default region location.
                // An existing article keeps its sections.
                if (!articleId.HasValue)
                {
                    AddArticleSectoinDetails(article.Id, reviewTemplate.Id);
                    SaveContentLocation(article);
                }
                SaveReviewArticleAssociations(article, formData);
                SaveReviewArticleMetaData(article.Id, formData);

                SaveReviewArticleAuthor(article, formData, fieldInformationCollection,
                    isCreateRegisteredUserForAuthor, profileEditUrl);
                SaveReviewArticleCustomPropertyDetails(article, formData);
                // Section text is written last so that the sections copied above already exist
                // when form text is matched to them by name.
                UpdateMappingReviewArticleSections(article.Id, formData);

                scope.Complete();
            }

            // The Id of the saved article is returned, whether it was new or existing.
            return article.Id;
        }

        /// <summary>
        /// saving Content Location for the article
        /// </summary>
        /// <param name="article">The article.</param>
        private void SaveContentLocation(Article article)
        {
            // The article is linked to the default region only when that region's Id is positive;
            // otherwise no location is saved.
            var locationService = ServiceFactory.CreateService<LocationService>();

            var defaultRegion = locationService.GetDefaultRegion();
            if (defaultRegion.Id > 0)
            {
                var contentLocation = new ContentLocation();
                contentLocation.ContentId = article.Id;
                contentLocation.ContentType = ContentType.Article;
                contentLocation.LocationId = defaultRegion.Id;
                contentLocation.LocationType = LocationType.Region;
                contentLocation.SiteId = article.SiteId;

                locationService.SaveContentLocation(contentLocation);
            }
        }


        /// <summary>
        /// Updates the mapping review article sections.
        /// </summary>
        /// <param name="articleId">The article id.</param>
        /// <param name="formData">The form data.</param>
        private void UpdateMappingReviewArticleSections(int articleId, FieldInfoCollection formData)
        {
            // Each section in the article's configuration whose name equals a form field's
            // FieldText gets its text built from the form by PopulateTextResourceContent. Sections
            // with no matching field are left unchanged.
            MainConfigurationArticle mainConfigurationArticle = GetArticleConfigurationEntity(articleId);
            foreach (Section section in mainConfigurationArticle.Sections)
            {
                if (formData.FirstOrDefault(f => f.FieldEntity.FieldText == section.SectionName) != null)
                {
                    ResourceInformationCollection resourceInformationCollection =
                        GetArticleResourceInformation(section.Id);
                    // Only a text resource with no TemplateArticleResourceId counts as the
                    // editable one. Resources copied from the template carry that id (see
                    // AddArticleSectoinDetails) and are never overwritten here.
                    ResourceInformation resourceInformation =
                        resourceInformationCollection.FirstOrDefault(item => item.ArticleResource.ArticleResourceType == ResourceType.Text && 
                            !item.ArticleResource.TemplateArticleResourceId.HasValue);
                    if (resourceInformation != null)
                    {
                        ArticleResourceAttribute articleResourceAttribute =
                            resourceInformation.ArticleResourceAttributeCollection.FirstOrDefault(
                                item => item.ArticleResourceAttributeName == "Text");
                        // The found resource's "Text" attribute takes the new form content and is
                        // saved in place.
                        articleResourceAttribute.ArticleResourceAttributeValue =
                                    PopulateTextResourceContent(formData, section.SectionName);
                        SaveArticleResourceAttribute(articleResourceAttribute);
                    }
                    else
                    {
                        var textResource = new TextResource();
                        textResource.Text = PopulateTextResourceContent(formData, section.SectionName);
                        // With no editable text resource yet, a new one is appended after the
                        // existing ones. A section with 2 resources gets the new text at position
                        // 3.
                        int resourcePosition = resourceInformationCollection.Count + 1;
                        SaveResource(section.Id, textResource, null, resourcePosition);
                    }
                }
            }
        }

        /// <summary>
        /// Updates the mapping review article sections.
        /// </summary>
        /// <param name="articleSections">The article sections.</param>
        /// <param name="sectionMappings">The section mappings.</param>
        private void UpdateMappingReviewArticleSections(ArticleSectionCollection articleSections,
                                                        List<Tuple<string, string>> sectionMappings)
        {
            // This does the same as the form-data overload, but the text comes from (section name,
            // text) pairs. The first pair whose name matches a section wins.
            foreach (ArticleSection section in articleSections)
            {
                Tuple<string, string> mappingValue =
                    sectionMappings.FirstOrDefault(mappings => mappings.Item1 == section.SectionName);
                if (mappingValue != null)
                {
                    ResourceInformationCollection resourceInformationCollection =
                        GetArticleResourceInformation(section.Id);
                    ResourceInformation resourceInformation =
                        resourceInformationCollection.FirstOrDefault(item => item.ArticleResource.ArticleResourceType == ResourceType.Text &&
                            !item.ArticleResource.TemplateArticleResourceId.HasValue);
                    if (resourceInformation != null)
                    {
                        ArticleResourceAttribute articleResourceAttribute =
                                    resourceInformation.ArticleResourceAttributeCollection.FirstOrDefault(
                                        item => item.ArticleResourceAttributeName == "Text");
                        // If the resource has no "Text" attribute, nothing is written for that
                        // section.
                        if (articleResourceAttribute != null)
                        {
                            articleResourceAttribute.ArticleResourceAttributeValue = mappingValue.Item2;
                            SaveArticleResourceAttribute(articleResourceAttribute);
                        }
                    }
                    else
                    {
                        var textResource = new TextResource();
                        textResource.Text = mappingValue.Item2;
                        int resourcePosition = resourceInformationCollection.Count + 1;
                        SaveResource(section.Id, textResource, null, resourcePosition);
                    }
                }
            }

        }


        /// <summary>
        /// Returns row collection containning section name and relevant mapping text field 
        /// </summary>
        /// <param name="articleSections">Section of article</param>
        /// <returns>List of tuples</returns>
        public List<Tuple<string, string>> GetMappingReviewArticleSections(ArticleSectionCollection articleSections)
        {

            // For each section, this reads the "Text" attribute of the non-template text resource
            // with SortOrder 1. Sections without such a resource or attribute are left out, so the
            // list can be shorter than articleSections.
            var mappings = new List<Tuple<string, string>>();
            foreach (ArticleSection section in articleSections)
            {
                ResourceInformation resourceInformation = GetArticleResourceInformation(section.Id).FirstOrDefault(item =>
                                                (item.ArticleResource.ArticleResourceType == ResourceType.Text && !item.ArticleResource.TemplateArticleResourceId.HasValue &&
                                                 item.ArticleResource.SortOrder == 1));
                // Any() guards the case of a resource loaded with no attributes, so that such a
                // section adds no pair.
                if (resourceInformation != null && resourceInformation.ArticleResourceAttributeCollection.Any())
                {
                    ArticleResourceAttribute resourceAttribute =
                        resourceInformation.ArticleResourceAttributeCollection.FirstOrDefault(
                            x => x.ArticleResourceAttributeName == "Text");
                    if (resourceAttribute != null)
                        mappings.Add(new Tuple<string, string>(section.SectionName,
                                                               resourceAttribute.ArticleResourceAttributeValue));
                }
            }
            return mappings;
        }


        /// <summary>
        /// Gets the review type by site id and article type.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="articleType">Type of the article.</param>
        /// <returns>Review types</returns>
        public ReviewTypeCollection GetReviewTypeBySiteIdArticleType(int siteId, ArticleType articleType)
        {
            // This uses the same DAO query as the id overload below, passing articleType.Id.
            return DaoFactory.CreateDao<IReviewTypeDao>().GetReviewTypeBySiteIdArticleType(siteId, articleType.Id);
        }

        /// <summary>
        /// Gets the review type by site id article type id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="articleTypeId">The article type id.</param>
        /// <returns>Review types</returns>
        public ReviewTypeCollection GetReviewTypeBySiteIdArticleTypeId(int siteId, int articleTypeId)
        {
            return DaoFactory.CreateDao<IReviewTypeDao>().GetReviewTypeBySiteIdArticleType(siteId, articleTypeId);
        }


        /// <summary>
        /// Gets the review type by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>Review types</returns>
        public ReviewTypeCollection GetReviewTypeBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IReviewTypeDao>().GetReviewTypeBySiteId(siteId);
        }


        /// <summary>
        /// Gets the review types with forms.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns>Review types</returns>
        public ReviewTypeCollection GetReviewTypesWithForms(int siteId)
        {
            return DaoFactory.CreateDao<IReviewTypeDao>().GetReviewTypesWithForms(siteId);
        }


        /// <summary>
        /// Gets the review type by review type id.
        /// </summary>
        /// <param name="reviewTypeId">The review type id.</param>
        /// <returns>The review type</returns>
        public ReviewType GetReviewTypeByReviewTypeId(int reviewTypeId)
        {
            // GenerateReviewArticle reads SiteId and ArticleTypeTemplateId from this result right
            // away, so the review type id must exist.
            return DaoFactory.CreateDao<IReviewTypeDao>().GetById(reviewTypeId);
        }


        /// <summary>
        /// Saves the review type.
        /// </summary>
        /// <param name="reviewType">Type of the review.</param>
        public void SaveReviewType(ReviewType reviewType)
        {
            DaoFactory.CreateDao<IReviewTypeDao>().Save(reviewType);
        }


        /// <summary>
        /// Saves the basic review article details.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="articleTypeId">The article type id.</param>
        /// <param name="articleTemplateId">The article template id.</param>
        /// <param name="formData">The form data.</param>
        /// <param name="article">The article instance.</param>
        /// <returns>Saved article</returns>
        private Article SaveBasicReviewArticleDetails(int siteId, int articleTypeId, int articleTemplateId, FieldInfoCollection formData, Article article)
        {

            // geoLocation is built with long.MaxValue for every argument, and its four country
            // flags are copied into Flag1–Flag4.
            int featuredIndicator = 8; //Default featured indicator set
            bool isNewArticle = false;
            GeoLocation geoLocation = new GeoLocation(long.MaxValue, long.MaxValue, long.MaxValue, long.MaxValue, long.MaxValue);
            // Title and synopsis are read from the form fields named by ReviewTitleFieldName and
            // ReviewSynopsisFieldName.
            string title = GetFormFieldValue(formData, ReviewTitleFieldName);
            string summary = GetFormFieldValue(formData, ReviewSynopsisFieldName);

            if (article == null)
            {
                article = new Article();
                isNewArticle = true;
            }

            // These fields are overwritten on every save, even for an existing article. Published
            // goes back to false and DatePublished and StartDate to now, so resubmitting a review
            // unpublishes it.
            article.ArticleTemplateId = articleTemplateId;
            article.TypeId = articleTypeId;
            article.DatePublished = DateTime.Now;
            article.FeaturedIdentifier = featuredIndicator;
            article.Flag1 = geoLocation.CountryFlag1;
            article.Flag2 = geoLocation.CountryFlag2;
            article.Flag3 = geoLocation.CountryFlag3;
            article.Flag4 = geoLocation.CountryFlag4;
            article.IsArticleTemplate = false;
            article.IsExternal = false;
            article.OpenInNewWindow = false;
            article.Published = false;
            article.SearchContentModified = false;
            // A non-empty existing ShortTitle or Title is kept. The form title fills them only
            // when they are empty.
            article.ShortTitle = !String.IsNullOrEmpty(article.ShortTitle) ? article.ShortTitle : title;
            article.SiteId = siteId;
            article.StartDate = DateTime.Now;
            // Summary is replaced only when the form supplies a non-empty synopsis.
            article.Summary = string.IsNullOrEmpty(summary) ? article.Summary : summary;
            // The thumbnail code is cleared because the Id is not known before the first save. It
            // is set to the Id text after that save and then saved a second time.
            article.ThumbnailImageCode = string.Empty;
            article.Title =
                !String.IsNullOrEmpty(article.Title) ? article.Title : title;

            SaveArticle(article);
            // Draft status is recorded only for a newly created article.
            SaveReviewStatus(isNewArticle, article.Id);
            article.ThumbnailImageCode = article.Id.ToString(CultureInfo.InvariantCulture);
            SaveArticle(article);
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            // A fixed URL is created only when the article has a title and none exists for it yet.
            // Resubmitting the form does not add another.
            if (!String.IsNullOrEmpty(article.Title) && siteService.GetFixedUrl(ContentType.Article, article.Id) == null)
            {
                SaveFixedUrl(article, article.SiteId, string.Empty);
            }


            return article;
        }

        /// <summary>
        /// Save Review Status.
        /// </summary>
        /// <param name="firstTimeSave">first Time Save - firstTimeSave - identify the two tasks.</param>
        /// <param name="articleId">The article id.</param>

        private void SaveReviewStatus(bool firstTimeSave, int articleId)
        {
            // Only the first save writes the "ReviewArticleStatus" content parameter, as the Draft
            // enum's number formatted with the invariant culture. Later saves leave the status as
            // it is.
            if (firstTimeSave)
            {
                ContentService contentService = ServiceFactory.CreateService<ContentService>();
                ContentParameter contnetParamter = new ContentParameter();
                contnetParamter.ContentId = articleId;
                contnetParamter.ContentTypeId = ContentType.Article;
                contnetParamter.ContentParameterType = "ReviewArticleStatus";
                contnetParamter.ContentParameterValue = ((int)ReviewStatus.Draft).ToString(CultureInfo.InvariantCulture);
                contnetParamter.Enabled = true;
                contentService.SaveContentParameter(contnetParamter);
            }
        }


        /// <summary>
        /// Saves the review article custom property details.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <param name="formData">The form data.</param>
        private void SaveReviewArticleCustomPropertyDetails(Article article, FieldInfoCollection formData)
        {
            // The article type's custom-property parameter lists which properties apply. If the
            // type has no such parameter, nothing is saved.
            ArticleTypeParameter articleTypeParameter = GetArticleTypeParameter(article.TypeId,
                                                                                ParameterType.ArticleTypeCustomProperty);
            if (articleTypeParameter != null)
            {
                var customPropertyIds =
                    CustomPropertySettingsHelper.GetCustomPropertyIds(articleTypeParameter.Value);
                foreach (CustomProperty customProperty in GetCustomProperties(customPropertyIds))
                {
                    // A property is saved only when a form field's FieldText equals its
                    // PropertyName. A new ArticleCustomProperty holding the form value is built on
                    // each call.
                    if (formData.FirstOrDefault(f => f.FieldEntity.FieldText == customProperty.PropertyName) != null)
                    {
                        var articleCustomProperty = new ArticleCustomProperty();
                        articleCustomProperty.ArticleId = article.Id;
                        articleCustomProperty.CustomPropertyId = customProperty.Id;
                        articleCustomProperty.CustomPropertyValue = GetFormFieldValue(formData, customProperty.PropertyName);
                        articleCustomProperty.Enabled = true;
                        SaveArticleCustomProperty(articleCustomProperty);
                    }
                }   
            }
        }


        /// <summary>
        /// Saves the review article associations.
        /// </summary>
        /// <param name="article">The article instance.</param>
        /// <param name="formData">The form data.</param>
        private void SaveReviewArticleAssociations(Article article, FieldInfoCollection formData)
        {
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            int associatedProductId;
            // The product and vendor links come from the fields named by ProductFieldName and
            // VendorFieldName. A missing field or a value that does not parse as an int is skipped
            // without error.
            FieldInfo field = formData.FirstOrDefault(f => f.FieldEntity.FieldText == ProductFieldName);
            if (field != null && int.TryParse(field.FieldValue, out associatedProductId))
            {
                var contentToContent = new ContentToContent();
                contentToContent.AssociatedContentId = associatedProductId;
                contentToContent.AssociatedContentType = ContentType.Product;
                contentToContent.AssociatedSiteId = article.SiteId;
                contentToContent.ContentId = article.Id;
                contentToContent.ContentType = ContentType.Article;
                contentToContent.SiteId = article.SiteId;
                contentToContent.Enabled = true;

                // The link points from the article to the product, and both sides use the
                // article's own site.
                contentService.SaveContentToContent(contentToContent);
            }
            int associatedVendorId;
            field = formData.FirstOrDefault(f => f.FieldEntity.FieldText == VendorFieldName);
            if (field != null && int.TryParse(field.FieldValue, out associatedVendorId))
            {
                var contentToContent = new ContentToContent();
                contentToContent.AssociatedContentId = associatedVendorId;
                contentToContent.AssociatedContentType = ContentType.Vendor;
                contentToContent.AssociatedSiteId = article.SiteId;
                contentToContent.ContentId = article.Id;
                contentToContent.ContentType = ContentType.Article;
                contentToContent.SiteId = article.SiteId;
                contentToContent.Enabled = true;

                // The vendor link is built the same way as the product link, with
                // ContentType.Vendor as the target type.
                contentService.SaveContentToContent(contentToContent);
            }
        }


        /// <summary>
        /// Add Article Section Details.
        /// </summary>
        /// <param name="articcleId">The articcle id.</param>
        /// <param name="templateArticleId">The template article id.</param>
        private void AddArticleSectoinDetails(int articcleId, int templateArticleId)
        {
            // Each section of the template article is cloned onto the new article, marked as a
            // template section and linked back through TemplateSectionId.
            foreach (ArticleSection templateArticleSection in GetArticleSections(templateArticleId))
            {
                var articleSection = new ArticleSection();
                articleSection.ArticleId = articcleId;
                articleSection.CssClass = templateArticleSection.CssClass;
                articleSection.IsPopup = templateArticleSection.IsPopup;
                articleSection.IsTemplateSection = true;
                articleSection.PageNumber = templateArticleSection.PageNumber;
                articleSection.PreviewImageCode = templateArticleSection.PreviewImageCode;
                articleSection.PreviewImageTitle = templateArticleSection.PreviewImageTitle;
                articleSection.SortOrder = templateArticleSection.SortOrder;
                articleSection.TemplateSectionId = templateArticleSection.Id;
                articleSection.ToggleSection = templateArticleSection.ToggleSection;
                articleSection.ToggleText = templateArticleSection.ToggleText;
                articleSection.SectionName = templateArticleSection.SectionName;
                articleSection.Enabled = true;
                var articleSectionSetting =
                    GetArticleSectionSettings(templateArticleSection.Id).Where(s => s.ArticleSectionSettingName == "IsTitleOptional");
                // The template's section title is copied only when the "IsTitleOptional" setting
                // exists and is exactly the string "False". Otherwise the title is left empty.
                if (articleSectionSetting.FirstOrDefault() != null && articleSectionSetting.FirstOrDefault().ArticleSectionSettingValue == "False")
                {
                    articleSection.SectionTitle = templateArticleSection.SectionTitle;
                }
                else
                {
                    articleSection.SectionTitle = String.Empty;
                }
                // The section is saved before its resources so that articleSection.Id is available
                // as their parent id.
                SaveArticleSection(articleSection);

                foreach (ResourceInformation templateArticleResourceInformation in GetArticleResourceInformation(templateArticleSection.Id))
                {
                    ArticleResource templateArticleResource = templateArticleResourceInformation.ArticleResource;
                    // The loaded template resource object is reused. It first records its own Id
                    // as TemplateArticleResourceId, and that must happen before Id is zeroed or
                    // the link would be lost. It is then given Id 0 and the new section's id and
                    // saved under the new section.
                    templateArticleResource.TemplateArticleResourceId = templateArticleResourceInformation.ArticleResource.Id;
                    templateArticleResource.Id = 0;
                    templateArticleResource.ArticleSectionId = articleSection.Id;
                    SaveArticleResource(templateArticleResource);
                    foreach (
                        ArticleResourceAttribute templateArticleResourceAttribute in
                            templateArticleResourceInformation.ArticleResourceAttributeCollection)
                    {
                        // The attribute is saved after its resource and takes the resource's Id as
                        // read after SaveArticleResource. Like the resource, it is reused from the
                        // template with its Id set to 0.
                        templateArticleResourceAttribute.ArticleResourceId = templateArticleResource.Id;
                        templateArticleResourceAttribute.Id = 0;
                        SaveArticleResourceAttribute(templateArticleResourceAttribute);
                    }
                }
            }
        }

        #endregion Review
    }
}
