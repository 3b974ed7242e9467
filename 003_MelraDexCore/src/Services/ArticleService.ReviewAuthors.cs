/*
 * Handles the review side of articles and assembles article and review data for display.
 * SaveReviewArticleAuthor finds or creates the site's author from the submitted form fields, can
 * also create a registered user, links the author to the article, and then triggers the author
 * notification. SaveReviewArticleMetaData and PopulateMetaDataResource copy the product, vendor
 * and author fields into the metadata resource of the article's first section. GetFormFieldValue
 * is the shared field reader; it prefers FieldValue and falls back to FieldText. Most other
 * members hand straight off to a DAO, while GetArticleUrl, GetReviewInformation and
 * GetArticleInformation combine several lookups into one result.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Web.UI;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Web;
using MelraDex.Core.Web.Dto;
using MelraDex.Core.Web.Dto.Articles;
using MelraDex.Core.Helpers;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Core.Data.Entities.Settings;
using Article = MelraDex.Core.Data.Entities.Article;


namespace MelraDex.Core.Services
{
    /// <summary>
    /// This class implements Article service.
    /// </summary>
    public partial class ArticleService : ServiceBase, IArticleService
    {
        /// <summary>
        /// Save the review author, it will check if the author exist.
        /// </summary>
        private void SaveReviewArticleAuthor(Article article, FieldInfoCollection formData, PublicUserFieldInformationCollection fieldInformationCollection, bool isCreateRegisteredUserForAuthor, string profileEditUrl)
        {
            // The DAO is created up front but is used only when a new article-author link has to
            // be saved.
            var articleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();

            // The author work runs only when the form has an email field; its value is the lookup
            // key for an existing author. If the field is absent, the method skips straight to the
            // notification step.
            var authorEmailFormFiled = formData.FirstOrDefault(f => f.FieldEntity.FieldText == AuthorEmail);

            if (authorEmailFormFiled != null)
            {
                // Authors are matched by email across all sites and then narrowed to the article's
                // site. The same email on another site therefore leads to a new author record for
                // this site.
                var author = GetAuthors(GetFormFieldValue(formData, AuthorEmail)).FirstOrDefault(a => a.SiteId == article.SiteId);

                // A new author is built from the form only when none exists. An existing author's
                // details are not refreshed from the form.
                if (author == null)
                {
                    author = new Author();

                    author.Email = GetFormFieldValue(formData, AuthorEmail);
                    author.FirstName = GetFormFieldValue(formData, AuthorFirstName);
                    author.LastName = GetFormFieldValue(formData, AuthorLastName);
                    author.Organization = GetFormFieldValue(formData, AuthorOrganization);
                    author.SiteId = article.SiteId;
                    author.Department = GetFormFieldValue(formData, AuthorDepartment);

                    int salutationId = 0;

                    // The title field holds a salutation id. If the value is not numeric, or no
                    // salutation has that id, Title is left unset rather than getting the raw form
                    // text.
                    if (int.TryParse(GetFormFieldValue(formData, AuthorTitle), out salutationId))
                    {
                        var salutation = ServiceFactory.CreateService<UserService>().GetSalutation(salutationId);

                        if (salutation != null)
                        {
                            author.Title = salutation.Text;
                        }
                    }

                    var positionId = 0;
                    var positionText = GetFormFieldValue(formData, AuthorPosition);

                    // The position may be either a field option id or free text. For "12" with no
                    // matching option, the null-conditional plus ?? falls back to the raw "12".
                    // Non-numeric input such as "Editor" is stored as it is.
                    if (int.TryParse(positionText, out positionId))
                    {
                        var fieldService = ServiceFactory.CreateService<FieldService>();

                        author.Position = fieldService.GetFieldOption(positionId)?.FieldOptionValue ?? positionText;
                    }
                    else
                    {
                        author.Position = positionText;
                    }

                    int countryId = 0;

                    // CountryId is set only when the form value parses as an integer; otherwise it
                    // keeps the new Author's default.
                    if (int.TryParse(GetFormFieldValue(formData, AuthorCountry), out countryId))
                    {
                        author.CountryId = countryId;
                    }

                    author.Enabled = true;

                    // The fixed URL is built before the author is saved and is passed to
                    // SaveAuthor along with it. GetAuthorFixedUrl reuses an existing author URL or
                    // prepares a new one on the site's "AuthorProfile" page.
                    var authorFixedUrl = GetAuthorFixedUrl(author.Id, article.SiteId, string.Empty);
                    SaveAuthor(author, authorFixedUrl);
                }

                // This step runs for both new and existing authors, so an author found by email
                // can still get a registered user account here.
                if(isCreateRegisteredUserForAuthor)
                {
                    SaveRegisteredUserForAuthor(author, article, fieldInformationCollection, profileEditUrl);
                }

                // Checking for an existing link keeps a repeated submission from adding a second
                // ArticleAuthor row for the same article and author.
                var articleAuthor = GetArticleAuthor(article.Id, author.Id);

                if (articleAuthor == null)
                {
                    articleAuthor = new ArticleAuthor();

                    articleAuthor.ArticleId = article.Id;
                    articleAuthor.AuthorId = author.Id;
                    articleAuthor.Enabled = true;
                    // New links start unverified; the notification sent below is the confirmation
                    // email for the review author.
                    articleAuthor.Verified = false;

                    articleAuthorDao.Save(articleAuthor);
                }
            }

            // The notification depends only on the article having a title. It is not tied to
            // whether an author was found or created in this call.
            if (!string.IsNullOrEmpty(article.Title))
            {
                SendVerificationEmailToArticleAuthor(article.Id);
            }
        }

        /// <summary>
        /// Send Verification Email To Article Author.
        /// </summary>
        public void SendVerificationEmailToArticleAuthor(int articleId)
        {
            // The email is sent only if the article has at least one author; the author itself is
            // not passed on, only the article id.
            if (GetAuthorsByArticle(articleId).FirstOrDefault() != null)
            {
                    //After a review is submitted the system sends an automated notification to the author.
                    ServiceFactory.CreateService<EmailService>().SendEmailToReviewAuthor(articleId, ReviewEmailType.ConfirmationEmail);
            }
        }

        /// <inheritdoc />
        public FixedUrl GetAuthorFixedUrl(int authorId, int siteId, string fixedUrlName)
        {
            var siteService = ServiceFactory.CreateService<SiteService>();
            // The lookup is by content type and author id only; siteId is used only when a new URL
            // has to be created.
            var fixedUrl = siteService.GetFixedUrl(ContentType.Author, authorId);

            if (fixedUrl == null)
            {
                // New author URLs point at the site's page named "AuthorProfile". The Url text is
                // not set on this branch, so fixedUrlName is ignored for new entries.
                var pageId = siteService.GetPage(siteId, "AuthorProfile").Id;

                fixedUrl = new FixedUrl();
                fixedUrl.ContentType = ContentType.Author;
                fixedUrl.SiteId = siteId;
                fixedUrl.PageId = pageId;
                fixedUrl.Enabled = true;
            }
            else
            {
                // For an existing entry, the stored Url is replaced by fixedUrlName. Passing
                // string.Empty, as SaveReviewArticleAuthor does, clears it on the returned object.
                fixedUrl.Url = fixedUrlName;
            }

            return fixedUrl;
        }

        /// <inheritdoc />
        public ArticleResourceAttribute GetArticleResourceAttribute(int resourceId, string attributeName)
        {
            var resourceAttributes = DaoFactory.CreateDao<IArticleResourceAttributeDao>();

            // This returns the first attribute of the resource whose name matches exactly
            // (case-sensitive), or null if there is none.
            return resourceAttributes.GetResourceAttribute(resourceId).FirstOrDefault(attribute => attribute.ArticleResourceAttributeName == attributeName);
        }

        /// <inheritdoc />
        public void SaveArticleAuthor(ArticleAuthor articleAuthor)
        {
            var articleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();

            articleAuthorDao.Save(articleAuthor);
        }

        /// <inheritdoc />
        public ArticleAuthor GetArticleAuthor(int articleId, int authorId)
        {
            var articleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();

            return articleAuthorDao.GetArticleAuthor(articleId, authorId);
        }

        /// <inheritdoc />
        public ArticleAuthor GetArticleAuthor(int articleAuthorId)
        {
            var articleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();

            return articleAuthorDao.GetById(articleAuthorId);
        }

        /// <summary>
        /// This takes two reads: the link row gives the AuthorId, and GetAuthor then loads the
        /// author.
        /// </summary>
        public Author GetAuthorByArticleAuthorId(int articleauthorId)
        {
            var articleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();

            var articleauthor = articleAuthorDao.GetById(articleauthorId);

            return GetAuthor(articleauthor.AuthorId);
        }

        /// <summary>
        /// Save the review metadata
        /// </summary>
        private void SaveReviewArticleMetaData(int articleId, FieldInfoCollection formData)
        {

            // Only the first section of the article is considered; an article without sections
            // gets no metadata.
            var articleSection = GetArticleSections(articleId).FirstOrDefault();

            if(articleSection != null)
            {
                // This picks the section's own metadata resource. Resources with a
                // TemplateArticleResourceId come from a template and are skipped, so they are
                // never overwritten here.
                var metaDataResource = GetArticleResourceInformation(articleSection.Id)
                     .FirstOrDefault(item => item.ArticleResource.ArticleResourceType == ResourceType.Metadata && !item.ArticleResource.TemplateArticleResourceId.HasValue);

                MetadataResource metaResource = null;

                if (metaDataResource != null)
                {
                    metaResource = GetMetaDataResource(metaDataResource.ArticleResource, metaDataResource.ArticleResourceAttributeCollection);
                }
                else
                {
                    metaResource = new MetadataResource();
                    metaResource.ResourceType = ResourceType.Metadata;
                }

                // The null check covers the case where GetMetaDataResource returns null for an
                // existing resource; then nothing is saved.
                if (metaResource != null)
                {
                    // The resource is saved only if at least one of the recognised fields was
                    // present in the form. This avoids writing an empty metadata resource.
                    if (PopulateMetaDataResource(metaResource, formData))
                    {
                        SaveResource(articleSection.Id, metaResource, null);
                    }
                }
            }
        }

        /// <summary>
        /// This walks every form field and fills the metadata properties whose field names it
        /// recognises. It returns true if any recognised field was present, even one with an empty
        /// value.
        /// </summary>
        private bool PopulateMetaDataResource(MetadataResource metaDataResource, FieldInfoCollection formData)
        {

            var firstName = string.Empty;
            var lastName = string.Empty;
            var isValueSet = false;

            foreach (var field in formData)
            {
                switch (field.FieldEntity.FieldText)
                {
                    // Product and vendor combine the field's text with its value in parentheses.
                    // For text "Widget" and value "X2" the result is "Widget(X2)". With no value,
                    // only the text is kept.
                    case ProductFieldName:
                        if (!string.IsNullOrEmpty(field.FieldValue))
                        {
                            metaDataResource.ReviewProductName = (field.FieldText + "(" + field.FieldValue + ")").Trim();
                        }
                        else
                        {
                            metaDataResource.ReviewProductName = field.FieldText;
                        }

                        isValueSet = true;
                        break;

                    case VendorFieldName:
                        if (!string.IsNullOrEmpty(field.FieldValue))
                        {
                            metaDataResource.ReviewVendorName = (field.FieldText + "(" + field.FieldValue + ")").Trim();
                        }
                        else
                        {
                            metaDataResource.ReviewVendorName = field.FieldText;
                        }

                        isValueSet = true;
                        break;

                    // Both name cases rebuild the full name from the two locals, so the field
                    // order does not matter. For "Ann" then "Lee", the name goes "Ann", then "Ann
                    // Lee". For "Lee" first, it goes "Lee", then "Ann Lee". Trim drops the space
                    // when one part is empty.
                    case AuthorFirstName:
                        firstName = GetFormFieldValue(formData, AuthorFirstName);
                        metaDataResource.ReviewAuthorName = (firstName + " " + lastName).Trim();

                        isValueSet = true;
                        break;

                    case AuthorLastName:
                        lastName = GetFormFieldValue(formData, AuthorLastName);
                        metaDataResource.ReviewAuthorName = (firstName + " " + lastName).Trim();

                        isValueSet = true;
                        break;

                    // GetFormFieldValue falls back to the field text when the value is empty, so
                    // the email may come from FieldText.
                    case AuthorEmail:
                        metaDataResource.ReviewAuthorEmail = GetFormFieldValue(formData, AuthorEmail);

                        isValueSet = true;
                        break;
                }
            }

            return isValueSet;
        }

        /// <summary>
        /// Gets the list of Review ids.
        /// </summary>
        /// <param name="parameter">Contains list of filter parameters</param>
        /// <returns>Comma separated Review ids</returns>
        public string GetReviewIdList(ReviewListQueryParameter parameter)
        {
            // The DAO returns the matching review ids as a single comma-separated string rather
            // than a collection.
            return DaoFactory.CreateDao<IArticleDao>().GetReviewIdList(parameter);
        }

        /// <summary>
        /// This finds the first field whose definition name equals fieldName and returns its value,
        /// falling back to its text. A missing field gives string.Empty, never null, so callers can
        /// assign the result directly.
        /// </summary>
        private string GetFormFieldValue(FieldInfoCollection formData, string fieldName)
        {
            var value = string.Empty;
            var formField = formData.FirstOrDefault(f => f.FieldEntity.FieldText == fieldName);

            if (formField != null)
            {
                // We wrote the check for the fieldvalue because for dropdownlist type of fields there is value saved
                // in the fieldvalue.
                value = !string.IsNullOrEmpty(formField.FieldValue) ? formField.FieldValue : formField.FieldText;
            }

            return value;
        }

        /// <summary>
        /// Get the articles based on the articleIds
        /// </summary>
        /// <param name="articleIdList">the commaseprated articleId.</param>
        /// <returns>Collection of article list.</returns>
        public ArticleCollection GetArticlesByArticleIdList(string articleIdList)
        {
            return DaoFactory.CreateDao<IArticleDao>().GetArticlesByArticleIdList(articleIdList);
        }

        /// <summary>
        /// Gets the count of review list by parameter
        /// </summary>
        /// <param name="parameter">This parameter contains list of filters</param>
        /// <returns>Returns count of total reviews</returns>
        public int GetReviewListCount(ReviewListQueryParameter parameter)
        {
            return DaoFactory.CreateDao<IArticleDao>().GetReviewListCount(parameter);
        }

        /// <summary>
        /// Gets the overall rating custom properties of articles.
        /// </summary>
        /// <param name="siteId">the site id.</param>
        /// <returns>Collection of custom properties.</returns>
        public ArticleCustomPropertyCollection GetArticleOverallRatingCustomProperties(int? siteId)
        {
            return DaoFactory.CreateDao<IArticleCustomPropertyDao>().GetArticleOverallRatingCustomProperties(siteId);
        }

        /// <summary>
        /// Gets the custom properties based on the articles.
        /// </summary>
        /// <param name="articleIdList">the commaseprated articleId.</param>
        /// <param name="customPropertyName">the custom property name.</param>
        /// <returns>Collection of custom properties.</returns>
        public ArticleCustomPropertyCollection GetArticleCustomPropertyByNameArticleIdList(string articleIdList, string customPropertyName)
        {
            return DaoFactory.CreateDao<IArticleCustomPropertyDao>().GetArticleCustomPropertyByCustomPropertyNameArticleIdList(articleIdList, customPropertyName);
        }

        /// <summary>
        /// Gets list of review types of the site.
        /// </summary>
        /// <param name="siteId">SiteId for which review types are to be retrieved.</param>
        /// <param name="pageSize">Review types to return per page.</param>
        /// <param name="pageIndex">Zero based index of the requested data. Pass -1 to return all data.</param>
        /// <returns>Collection of review types.</returns>
        public ReviewTypeCollection GetReviewType(int siteId, int pageSize, int pageIndex)
        {
            var reviewTypeDao = DaoFactory.CreateDao<IReviewTypeDao>();

            return reviewTypeDao.GetReviewType(siteId, pageSize, pageIndex);
        }

        public AuthorCollection GetAuthors(string email)
        {
            var authorDao = DaoFactory.CreateDao<IAuthorDao>();

            return authorDao.GetAuthors(email);
        }

        /// <summary>
        /// This builds HTML paragraph content for a text resource from one form field. List-type
        /// fields become a comma-separated option list. Text-like fields become their entered
        /// value. An absent field, or a field of any other type, gives string.Empty.
        /// </summary>
        private string PopulateTextResourceContent(FieldInfoCollection formData, string fieldName)
        {
            string resourceContent = string.Empty;
            var fieldOptionDao = DaoFactory.CreateDao<IFieldOptionDao>();
            var field = formData.FirstOrDefault(f => f.FieldEntity.FieldText == fieldName);

            if (field != null)
            {
                switch (field.FieldEntity.FieldType)
                {
                    case FieldType.DropDownList:
                    case FieldType.CheckBoxList:
                    case FieldType.RadioButtonList:

                        // Fields tied to a predefined field take their options from the predefined
                        // definition. Other fields look up their options by the field's text.
                        if (field.FieldEntity.PredefinedFieldId != null)
                        {
                            resourceContent = GetFieldOptionsForPredefinedDropDownList(field);
                        }
                        else
                        {
                            var fieldOptions = fieldOptionDao.GetFieldOptions(field.FieldText);
                            if (fieldOptions.Count > 0)
                            {
                                var fieldOptionList = fieldOptions.Select(o => o.FieldOptionValue).ToList();

                                // If type is dropdown list, we should show the "other" text box value.
                                // Before our changes, text box value was saved in field value.
                                // We are showing number of choices as options under the text box and showing "other" only if user wants to show his/her invalid choice
                                if (field.FieldEntity.FieldType == FieldType.DropDownList)
                                {
                                    // For drop-downs, the "other" option is matched after trimming
                                    // and lower-casing, and the user's typed value takes its
                                    // place. Options "Red", "Blue", "Other" with value "Green"
                                    // become "Red", "Blue", "Green". If the value is empty,
                                    // "Other" is just dropped.
                                    if (fieldOptionList.Where(on => on.Trim().ToLower() == "other").Any())
                                    {
                                        fieldOptionList.RemoveAll(on => on.Trim().ToLower() == "other");

                                        if (!string.IsNullOrEmpty(field.FieldValue))
                                        {
                                            fieldOptionList.Add(field.FieldValue);
                                        }
                                    }
                                }

                                resourceContent = StringHelper.GetCommaSeparatedString(fieldOptionList);
                            }
                        }

                        break;

                    // For textbox and textarea, the field text value will have dropdown selected value and the textbox/textarea value will be saved in field value.
                    case FieldType.TextBox:
                    case FieldType.TextArea:
                    case FieldType.DatePicker:
                    case FieldType.CheckBox:

                        // We wrote the check for the fieldvalue because for dropdownlist type of fields there is value saved
                        // in the fieldvalue.
                        // For textbox type fields, textbox value is saved in field value and dropdwon selected value will be saved in fieldText
                        resourceContent = !string.IsNullOrEmpty(field.FieldValue) ? field.FieldValue : field.FieldText;
                        break;

                }
            }

            // Non-empty content is wrapped in a single p element. WriteEncodedText HTML-encodes
            // it, so "a<b" becomes "<p>a&lt;b</p>". Empty content stays empty, with no p tags.
            if (!string.IsNullOrEmpty(resourceContent))
            {
                StringWriter strWriter = new StringWriter(CultureInfo.InvariantCulture);
                HtmlTextWriter htmlWriter = new HtmlTextWriter(strWriter);
                htmlWriter.RenderBeginTag(HtmlTextWriterTag.P);

                htmlWriter.WriteEncodedText(resourceContent);
                htmlWriter.RenderEndTag();

                resourceContent = strWriter.ToString();
            }

            return resourceContent;
        }

        /// <inheritdoc />
        public ReviewType GetReviewType(int id)
        {
            return DaoFactory.CreateDao<IReviewTypeDao>().GetById(id);
        }

        /// <inheritdoc />
        public string GetArticleUrl(Article article)
        {
            var contentSvc = ServiceFactory.CreateService<ContentService>();
            var fixedUrlSvc = ServiceFactory.CreateService<FixedUrlService>();
            // The URL is chosen in priority order: content-based types first, then external
            // articles, then the normal article URL.
            var articleType = GetArticleType(article.TypeId);
            var articleUrl = string.Empty;

            if (articleType.ContentBased)
            {
                // Relationships from this article to products are listed by the article id written
                // as invariant-culture text.
                var articleToProductRelationshipParams =
                    contentSvc.GetContentToContentCollection
                    (ContentType.Article, ContentType.Product, article.Id.ToString(CultureInfo.InvariantCulture));

                foreach (var relationship in articleToProductRelationshipParams)
                {
                    var setting = contentSvc.GetContentToContentSetting(relationship.Id, "ContentBasedArticle");

                    // The relationship setting must be exactly the string "True". The first
                    // related product that has this flag and a fixed URL supplies the address, and
                    // the loop stops. If none qualifies, the result stays empty.
                    if (setting != null && setting.SettingValue == "True")
                    {
                        var productFixedUrl = fixedUrlSvc.GetFixedUrl(ContentType.Product, relationship.AssociatedContentId);

                        if (productFixedUrl != null)
                        {
                            articleUrl = productFixedUrl.Url;
                            break;
                        }
                    }
                }
            }
            else if (article.IsExternal)
            {
                // An external article with no ExternalUrlId produces an empty URL instead of
                // falling through to the internal URL.
                if (article.ExternalUrlId != null)
                {
                    articleUrl = UrlProvider.GetExternalUrl(article.ExternalUrlId.Value, null, article.SiteId);
                }
            }
            else
            {
                articleUrl = UrlProvider.GenerateFullNavigateUrl(ContentType.Article, article.Id);
            }

            return articleUrl;
        }

        /// <inheritdoc />
        public ArticleTypeTemplateCollection GetArticleTypeTemplates(int articleTypeId)
        {
            var articleTypeTemplateDao = DaoFactory.CreateDao<IArticleTypeTemplateDao>();

            return articleTypeTemplateDao.GetArticleTypeTemplates(articleTypeId);
        }

        /// <inheritdoc />
        public ArticleTypeTemplate GetArticleTypeTemplate(int articleTypeId, int templateId)
        {
            return DaoFactory.CreateDao<IArticleTypeTemplateDao>().GetArticleTypeTemplate(articleTypeId, templateId);
        }

        /// <inheritdoc />
        public ArticleTypeTemplate GetArticleTypeTemplate(int articleTypeTemplateId)
        {
            return DaoFactory.CreateDao<IArticleTypeTemplateDao>().GetById(articleTypeTemplateId);
        }

        /// <inheritdoc />
        public void SaveArticleTypeTemplate(ArticleTypeTemplate articleTypeTemplate)
        {
            DaoFactory.CreateDao<IArticleTypeTemplateDao>().Save(articleTypeTemplate);
        }

        /// <inheritdoc />
        public ArticleTypeTemplateCollection GetArticleTypeTemplatesForSite(int siteId)
        {
            var articleTypeTemplateDao = DaoFactory.CreateDao<IArticleTypeTemplateDao>();

            return articleTypeTemplateDao.GetArticleTypeTemplatesForSite(siteId);
        }

        /// <summary>
        /// Restore the article.
        /// </summary>
        /// <param name="article">
        /// Article to restore.
        /// </param>
        public void RestoreArticle(Article article)
        {
            var articleDao = DaoFactory.CreateDao<IArticleDao>();
            // Restoring is just saving the given article entity through the DAO. Whatever state
            // the caller set on it is what gets stored.
            articleDao.Save(article);
        }


        /// <summary>
        /// Gets a collection of articles based on articleTemplateId
        /// </summary>
        /// <param name="articleTemplateId">ArticleTemplateId of particular template</param>
        /// <returns>Collection of articles in a particular template</returns>
        public ArticleCollection GetArticleTypeByArticleTemplateId(int articleTemplateId)
        {
            return DaoFactory.CreateDao<IArticleDao>().GetArticlesByArticleTemplateId(articleTemplateId);
        }

        /// <summary>
        /// To retrieve list of articles by including search option filter by category.
        /// </summary>
        /// <returns>To return list of articles</returns>
        public ArticleCollection GetArticles(int categoryId, int articleTemplateId, string searchOptionIds, bool showUnpublishedArticles)
        {
            var articleDao = DaoFactory.CreateDao<IArticleDao>();
            // The DAO takes its parameters in a different order from this method; categoryId is
            // passed last here.
            return articleDao.GetArticlesByArticleTemplateAndSearchOptions(articleTemplateId, searchOptionIds, showUnpublishedArticles, categoryId);

        }

        /// <inheritdoc />
        public ReviewInformationCollection GetReviewInformation(int siteId, string sortBy, int? startIndex, int? endIndex, DateTime? startDate, DateTime? endDate, string title, int? authorId, int? articleId)
        {
            var reviewInfoCollection = new ReviewInformationCollection();

            var reviewTypeDao = DaoFactory.CreateDao<IReviewTypeDao>();
            var reviewTypeCollection = reviewTypeDao.GetReviewTypeBySiteId(siteId);

            // Only article types whose template has a review type on this site count as review
            // types. The query is deferred, so it is evaluated again for Any and for string.Join.
            var articleTypeIds = DaoFactory.CreateDao<IArticleTypeTemplateDao>()
                .GetArticleTypeTemplatesForSite(siteId).Where
                    (a => reviewTypeCollection.FirstOrDefault(r => r.ArticleTypeTemplateId == a.Id) != null)
                .Select(a => a.ArticleTypeId);

            var articleDao = DaoFactory.CreateDao<IArticleDao>();


            // If the site has no review-type templates, an empty collection is returned and
            // TotalCount is not set from any query.
            if (articleTypeIds.Any())
            {
                // The paging and filter arguments go straight to the DAO, together with the type
                // ids joined as "3,7".
                var articles = articleDao.GetArticles(siteId, sortBy, startIndex, endIndex, string.Join(",", articleTypeIds), startDate, endDate, title, authorId, articleId);

                var authorDao = DaoFactory.CreateDao<IArticleAuthorDao>();
                var contentParameterDao = DaoFactory.CreateDao<IContentParameterDao>();

                foreach (var article in articles)
                {
                    var resultItem = new ReviewInformation();

                    resultItem.ReviewArticle = article;

                    var articleAuthors = authorDao.GetArticleAuthors(article.Id);

                    // Each review gets only its first ArticleAuthor link, or null if it has none.
                    // Authors and parameters are queried once per article.
                    resultItem.ReviewAuthor = articleAuthors.FirstOrDefault();
                    var reviewParameters = contentParameterDao.GetContentParametersByContentIdContentType(ContentType.Article, article.Id);

                    resultItem.ReviewParameters.AddRange(reviewParameters);

                    reviewInfoCollection.Add(resultItem);
                }

                // TotalCount comes from the DAO result rather than the number of items, which
                // keeps the full count when startIndex and endIndex limit the page.
                reviewInfoCollection.TotalCount = articles.TotalCount;
            }

            return reviewInfoCollection;
        }

        /// <inheritdoc />
        public ArticleInformation GetArticleInformation(int articleId)
        {
            var articleInformation = new ArticleInformation();

            var article = GetArticle(articleId);

            // For an unknown article id, an empty ArticleInformation is returned rather than null.
            if (article != null)
            {
                articleInformation.Article = article;

                var sections = GetArticleSections(articleId);

                if (sections != null)
                {
                    articleInformation.Sections.AddRange(sections);
                }

                var articleMaps = GetMappingReviewArticleSections(sections);

                
                articleInformation.ArticleMappingSectionResources.AddRange(articleMaps);

                var customPropertyDao = new ArticleCustomPropertyDao();

                // Rating values and associated content are loaded only when the article type has a
                // non-blank custom property setting.
                var customProperySetting = GetArticleTypeParameter(article.TypeId, ParameterType.ArticleTypeCustomProperty);

                if (customProperySetting != null && !string.IsNullOrWhiteSpace(customProperySetting.Value))
                {
                    var customPropertyCollection = new CustomPropertyCollection();

                    foreach (var cp in CustomPropertySettingsHelper.GetCustomPropertyIdList(customProperySetting.Value))
                    {
                        var customPropertyId = 0;
                        // Ids in the setting that are not numeric are skipped. Of the parsed ids,
                        // only properties whose data type name equals Rating are kept.
                        if (int.TryParse(cp, out customPropertyId))
                        {
                            var customProperty = GetCustomProperty(customPropertyId);

                            if (customProperty.PropertyDataType == CustomPropertyDataType.Rating.ToString())
                            {
                                customPropertyCollection.Add(customProperty);
                            }
                        }
                    }

                    // The kept property ids are joined into one comma-separated string, so a
                    // single DAO call fetches this article's values for all of them.
                    var customPropertyIds = StringHelper.GetCommaSeparatedString(customPropertyCollection, x => x.Id);

                    // Get article custom properties which are of rating type.
                    var ratingCustomProperties = customPropertyDao.GetArticleCustomPropertiesByArticleIdsCustomPropertyIds(articleId.ToString(CultureInfo.InvariantCulture), customPropertyIds);

                    articleInformation.ArticleRatingReviewRatings.AddRange(ratingCustomProperties);

                    //To get detail  information about associated content
                    var contentAssociatedCollection = ServiceFactory.CreateService<ContentService>()
                        .GetContentToContentByContentTypes(article.SiteId, ContentType.Article, null, articleId);
                    // Associated content is taken from the article's content-to-content links on
                    // its own site, with no filter on the related content type.
                    articleInformation.AssociatedContents.AddRange(contentAssociatedCollection);
                }
            }

            return articleInformation;
        }
    }
}
