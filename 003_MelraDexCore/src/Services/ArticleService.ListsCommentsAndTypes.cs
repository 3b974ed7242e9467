using System;
using System.Collections.Generic;
using System.Globalization;
using System.Transactions;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;

namespace MelraDex.Core.Services
{
    public partial class ArticleService : ServiceBase, Interfaces.IArticleService
    {
        /// <summary>
        /// Gets a collection of Articles
        /// </summary>
        /// <param name="siteId">Site id</param>
        /// <param name="sortBy">Sort by</param>
        /// <param name="startIndex">Start Index</param>
        /// <param name="endIndex">End Index</param>
        /// <param name="isArticleTemplate">Is the article template</param>
        /// <param name="featuredLevel">Featured identifier</param>
        /// <param name="articleTypeIds">Article Type Id collection</param>
        /// <returns></returns>
        public ArticleCollection GetArticles(int siteId, string sortBy, int? startIndex, int? endIndex,
                                             bool isArticleTemplate, int featuredLevel, List<int> articleTypeIds)
        {
            // A null or empty type list is passed on as an empty string.
            string typeIds = ListToString(articleTypeIds);
            IArticleDao artcileDao = DaoFactory.CreateDao<IArticleDao>();
            return artcileDao.GetArticles(siteId, sortBy, startIndex, endIndex, isArticleTemplate, featuredLevel,
                                          typeIds);
        }

        /// <summary>
        /// Gets a collection of Articles
        /// </summary>
        /// <param name="siteId">Site id</param>
        /// <param name="articleTypeId">ArticleType id</param>
        /// /// <param name="isArticleTemplate">Is the article template</param>
        /// <param name="title">Title</param>
        /// <param name="startDate">Start date</param>
        /// <param name="endDate">End date</param>
        /// <param name="featuredLevel">Featured Level</param>
        /// <param name="authorId">AuthorId</param>
        /// <param name="pageNumber">Page number</param>
        /// <param name="pageSize">Page size</param>
        /// <param name="enabled">IsEnabled</param>
        /// <param name="publishedOnly">Should i return Published articles only</param>
        /// <param name="sortBy">SortBy</param>
        /// <param name="sortOrder">Sort Order</param>
        /// <param name="deleted">Is deleted</param>
        /// <returns>An ArticleCollection</returns>
        public ArticleCollection GetArticles(int siteId, int? articleTypeId, bool isArticleTemplate, string title,
                                             DateTime? startDate, DateTime? endDate, int? featuredLevel,
                                             int? authorId, int pageNumber, int pageSize, bool? enabled, bool? publishedOnly,
                                             string sortBy, string sortOrder, bool deleted)
        {
            // Rows are 1-based and inclusive. pageNumber 1, 0 or negative gives rows 1..pageSize.
            int startIndex = 1;
            int endIndex = pageSize;

            // For pageNumber 3 and pageSize 10, this gives rows 21..30.
            if (pageNumber > 1)
            {
                startIndex = ((pageNumber - 1) * pageSize) + 1;
                endIndex = pageNumber * pageSize;
            }

            IArticleDao artcileDao = DaoFactory.CreateDao<IArticleDao>();
            return artcileDao.GetArticles(siteId, articleTypeId, isArticleTemplate, title, startDate, endDate,
                                          featuredLevel, authorId, startIndex, endIndex, enabled, publishedOnly, sortBy, sortOrder, deleted);
        }

        /// <summary>
        /// Gets a collection of Articles
        /// </summary>
        /// <param name="siteId">Site id</param>
        /// <param name="articleTypeId">ArticleType id</param>
        /// <param name="startRowIndex">start row index</param>
        /// <param name="endRowIndex">end row index</param>
        /// <returns>An ArticleCollection</returns>
        public ArticleCollection GetArticles(int siteId, int articleTypeId, int startRowIndex, int endRowIndex)
        {
            IArticleDao artcileDao = DaoFactory.CreateDao<IArticleDao>();
            return artcileDao.GetArticles(siteId, articleTypeId, startRowIndex, endRowIndex);
        }

        /// <summary>
        /// Gets article rating
        /// </summary>
        /// <param name="articleId">Article id</param>
        /// <param name="articleSectionId">ArticleSection id</param>
        /// <returns>Article rating points</returns>
        public int GetArticleRating(int articleId, int? articleSectionId)
        {
            IArticleRatingDao rating = DaoFactory.CreateDao<IArticleRatingDao>();
            AverageArticleRating averageRating = rating.GetArticleRating(articleId, articleSectionId);

            int points = 0;

            // A rating is reported only once at least 5 ratings exist. Below that the method
            // returns 0, so a few early votes do not show as the article's score.
            if (averageRating.Count >= 5)
            {
                // The cast truncates the average rather than rounding it. For example, 4.8 becomes
                // 4.
                points = (int)averageRating.Rating;
            }

            return points;
        }

        /// <summary>
        /// Gets a list of ArticleComments
        /// </summary>
        /// <param name="articleId">The article id</param>
        /// <param name="articleSectionId">The article section id</param>
        public ArticleCommentNodeCollection GetArticleCommentNodeCollection(int articleId, int? articleSectionId)
        {
            IArticleCommentDao dao = DaoFactory.CreateDao<IArticleCommentDao>();
            return dao.GetArticleCommentNodeCollection(articleId, articleSectionId);
        }

        /// <summary>
        /// Returns a collection of ArticleTypeParemeter objects
        /// </summary>
        /// <param name="articleTypeId"></param>
        public ArticleTypeParameterCollection GetArticleTypeParameters(int articleTypeId)
        {
            IArticleTypeParameterDao articleTypeParameterDao = DaoFactory.CreateDao<IArticleTypeParameterDao>();
            return articleTypeParameterDao.GetArticleTypeParametersByArticleType(articleTypeId);
        }

        /// <summary>
        /// Returns a a specific ArticleTypeParemeter
        /// </summary>
        /// <param name="articleTypeId">ArticleType id</param>
        /// <param name="articleParameterType">ParameterType</param>
        public ArticleTypeParameter GetArticleTypeParameter(int articleTypeId, ParameterType articleParameterType)
        {
            IArticleTypeParameterDao articleTypeParameterDao = DaoFactory.CreateDao<IArticleTypeParameterDao>();
            return articleTypeParameterDao.GetArticleTypeParameterByParameterTypeArticleTypeId(articleTypeId,
                                                                                               articleParameterType);
        }

        /// <summary>
        /// Adds the article rating.
        /// </summary>
        /// <param name="rating">The rating.</param>
        public void AddArticleRating(ArticleRating rating)
        {
            IArticleRatingDao dao = DaoFactory.CreateDao<IArticleRatingDao>();
            dao.Save(rating);
        }

        /// <summary>
        /// Saves an article comment
        /// </summary>
        /// <param name="comment">The comment object</param>
        public void SaveArticleComment(ArticleComment comment)
        {
            IArticleCommentDao dao = DaoFactory.CreateDao<IArticleCommentDao>();
            dao.Save(comment);
        }

        /// <summary>
        /// Gets ArticleComment information
        /// </summary>
        /// <param name="commentId">Comment id</param>
        /// <returns>ArticleComment information</returns>
        public ArticleCommentInformation GetArticleComment(int commentId)
        {
            ArticleCommentInformation articleComment = new ArticleCommentInformation();

            IArticleCommentDao dao = DaoFactory.CreateDao<IArticleCommentDao>();
            ArticleComment comment = dao.GetById(commentId);

            if (comment != null)
            {
                Article article = GetArticle(comment.ArticleId);

                articleComment.Comment = comment;
                articleComment.Article = article;
            }

            return articleComment;
        }

        /// <summary>
        /// Deletes an article comment
        /// </summary>
        /// <param name="articleCommentId">Comment id</param>
        public void DeleteArticleComment(int articleCommentId)
        {
            IArticleCommentDao dao = DaoFactory.CreateDao<IArticleCommentDao>();
            dao.DeleteById(articleCommentId);
        }

        /// <summary>
        /// Gets an ArticleTypeCollection object
        /// </summary>
        /// <param name="siteId">The account id from which to get a collection of 
        /// articles from.</param>
        public ArticleTypeCollection GetArticleTypes(int siteId)
        {
            IArticleTypeDao dao = DaoFactory.CreateDao<IArticleTypeDao>();
            return dao.GetArticleTypes(siteId);
        }

        /// <summary>
        /// Gets an ArticleTypeCollection object filtered by a specific site and filtering out those associated with a category
        /// </summary>
        /// <param name="siteId">The site's id</param>
        public ArticleTypeCollection GetSiteArticleTypes(int siteId)
        {
            IArticleTypeDao siteDao = DaoFactory.CreateDao<IArticleTypeDao>();
            IContentToContentDao contentDao = DaoFactory.CreateDao<IContentToContentDao>();

            ArticleTypeCollection articleTypeCollection = new ArticleTypeCollection();

            foreach (ArticleType articleType in siteDao.GetArticleTypes (siteId))
            {
                // The article type id is passed as an invariant-culture string because the lookup
                // takes the content id as text.
                ContentToContentCollection collection =
                    contentDao.
                        GetContentToContentByAssociatedContentTypeIdContentId (
                        (int)ContentType.Category, (int)ContentType.Category, articleType.Id.ToString (CultureInfo.InvariantCulture));

                // Only article types with no Category-to-Category association are kept. A null
                // result and an empty result both count as unassociated.
                if (collection == null || collection.Count == 0)
                {
                    articleTypeCollection.Add (articleType);
                }
            }

            return articleTypeCollection;
        }

        /// <summary>
        /// Gets an Article type object associated with a page.
        /// </summary>
        /// <param name="pageId">The page's id.</param>
        public ArticleType GetArticleTypeAssociatedWithPage(int pageId)
        {
            IArticleTypeDao dao = DaoFactory.CreateDao<IArticleTypeDao>();
            return dao.GetArticleType(pageId);
        }

        /// <summary>
        /// Gets an ArticleType object
        /// </summary>
        /// <param name="articleTypeId">The articleTypeId</param>
        public ArticleType GetArticleType(int articleTypeId)
        {
            IArticleTypeDao dao = DaoFactory.CreateDao<IArticleTypeDao>();
            return dao.GetById(articleTypeId);
        }

        /// <summary>
        /// Gets an ArticleSection object
        /// </summary>
        /// <param name="articleSectionId">The articleSectionId</param>
        public ArticleSection GetArticleSection(int articleSectionId)
        {
            IArticleSectionDao dao = DaoFactory.CreateDao<IArticleSectionDao>();
            return dao.GetById(articleSectionId);
        }

        /// <summary>
        /// Adds or updates an ArticleTypeParameter object
        /// </summary>
        /// <param name="parameter">The resource being added or updated</param>
        public void SaveArticleTypeParameter(ArticleTypeParameter parameter)
        {
            IArticleTypeParameterDao dao = DaoFactory.CreateDao<IArticleTypeParameterDao>();
            dao.Save(parameter);
        }

        /// <summary>
        /// Adds or updates ArticleTypeParameter objects
        /// </summary>
        /// <param name="parameters">The resource being added or updated</param>
        public void SaveArticleTypeParameters(ArticleTypeParameterCollection parameters)
        {
            foreach (ArticleTypeParameter parameter in parameters)
                SaveArticleTypeParameter(parameter);
        }

        /// <summary>
        /// Adds or updates an article
        /// </summary>
        /// <param name="article">The article being added or updated</param>
        public void SaveArticle(Article article)
        {
            IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();

            // This flags the article for search re-indexing on every save.
            // SaveArticleAfterIndexingSearchData is the separate path used once indexing has run.
            article.SearchContentModified = true;
            dao.Save(article);

            // This runs after Save so that a new article already has its Id when the archive
            // status is updated.
            UpdateArticleArchiveStatus(article.Id);
        }

        /// <summary>
        /// Adds or updates an article
        /// </summary>
        /// <param name="article">The article being added or updated</param>
        public void SaveArticleAfterIndexingSearchData(Article article)
        {
            IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();

            dao.SaveArticleAfterIndexingSearchData(article.Id);
        }

        /// <summary>
        /// Removes an article (un-publishes it before deleting from the view)
        /// </summary>
        /// <param name="article">The article being removed</param>
        public void RemoveArticle(Article article)
        {
            IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();

            // The row is kept but flagged as deleted. It is also unpublished and disabled so it
            // drops out of published and enabled listings. DeleteArticle is the path that removes
            // the row.
            article.Deleted = true;
            article.Published = false;
            article.Enabled = false;

            dao.Save(article);

            // The archive status is recalculated because the published and deleted flags have just
            // changed.
            UpdateArticleArchiveStatus(article.Id);
        }

        /// <summary>
        /// Removes an article (un-publishes it before deleting from the view)
        /// </summary>
        /// <param name="articleId">The article id</param>
        public void RemoveArticle(int articleId)
        {
            IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
            Article article = dao.GetById(articleId);

            RemoveArticle(article);
        }

        /// <summary>
        /// Deletes an article and all releated data from the database
        /// </summary>
        /// <param name="articleId">The article id</param>
        /// <param name="siteId">The site id</param>
        public void DeleteArticle(int articleId, int siteId)
        {
            // Validation runs before the transaction opens, so a rejected deletion never starts
            // any database work.
            ValidateArticleDeletion(articleId);

            // Every delete below shares one transaction. If any step throws before Complete, the
            // scope is disposed without committing and all earlier deletes roll back.
            using (TransactionScope trans = new TransactionScope())
            {
                // The article is loaded before anything is deleted because its SiteId is needed
                // later to delete the fixed URL.
                Article article = GetArticle(articleId);

                // Delete article custom propeties for this specific article
                IArticleCustomPropertyDao articleCustomPropertyDao =
                    DaoFactory.CreateDao<IArticleCustomPropertyDao>();
                articleCustomPropertyDao.DeleteArticleCustomPropertyForArticle(articleId);

                // Delete Article Resource Attribute
                IArticleResourceAttributeDao articleResourceAttributeDao =
                    DaoFactory.CreateDao<IArticleResourceAttributeDao>();
                articleResourceAttributeDao.DeleteByArticleId(articleId);

                // Delete article author association
                IArticleAuthorDao articleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();
                articleAuthorDao.DeleteArticleToAuthorByArticleId(articleId);

                IContentToContentDao contentToContentDao = DaoFactory.CreateDao<IContentToContentDao>();
                IContentToContentSettingDao contentToContentSettingDao = DaoFactory.CreateDao<IContentToContentSettingDao>();

                // Settings hang off each content_to_content row, so they are deleted first, while
                // those rows still exist to look them up.
                foreach (ContentToContent contentToContent in
                    contentToContentDao.GetContentToContentByContentTypes(siteId, ContentType.Article, default(ContentType?),
                    articleId))
                {
                    contentToContentSettingDao.DeleteContentToContentSettingsByContentToContentId(contentToContent.Id);
                }

                //delete the articles associated with content_to_content

                contentToContentDao.DeleteContentToContent(siteId, ContentType.Article, articleId);

                // Ratings, comments, resources and sections are removed here. This runs before the
                // article row itself is deleted.
                DeleteArticleRelatedData(articleId);

                IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
                ILegacyFixedUrlDao legacyFixedUrlDao = DaoFactory.CreateDao<ILegacyFixedUrlDao>();
                FixedUrl fixedUrl = fixedUrlDao.GetFixedUrl(ContentType.Article, articleId);
                IFixedUrlSettingDao fixedUrlSettingDao = DaoFactory.CreateDao<IFixedUrlSettingDao>();

                // An article may have no fixed URL. In that case there are no legacy URLs or
                // settings to remove.
                if (fixedUrl != null)
                {
                    // Delete legacrey urls as well
                    foreach (LegacyFixedUrl lFixedUrl in legacyFixedUrlDao.GetLegacyFixedUrlList(fixedUrl.Id))
                    {
                        // Legacy URLs and fixed URL settings point at the fixed URL, so they are
                        // removed before it.
                        legacyFixedUrlDao.DeleteById(lFixedUrl.Id);
                    }
                    // Delete associated FixedUrlSettings
                    foreach (FixedUrlSetting fUrlSetting in fixedUrlSettingDao.GetFixedUrlSettingsByFixedUrlId(fixedUrl.Id))
                    {
                        fixedUrlSettingDao.DeleteById(fUrlSetting.Id);
                    }
                    // Delete the Fixed url after
                    fixedUrlDao.DeleteFixedUrlBySiteIdContentTypeContentId(article.SiteId, ContentType.Article, articleId);
                }

                // The article row is deleted last, after every record that refers to it.
                IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
                // Finally delete the article
                dao.DeleteById(articleId);

                // Nothing is committed until this call. A failure at any earlier step leaves the
                // article and its related data unchanged.
                trans.Complete();
            }
        }

        /// <summary>
        /// Deletes all data related to an article (except the article itself)
        /// excluding images
        /// </summary>
        /// <param name="articleId">The article id </param>
        private void DeleteArticleRelatedData(int articleId)
        {
            IArticleRatingDao articleRatingDao = DaoFactory.CreateDao<IArticleRatingDao>();
            IArticleCommentDao articleCommentDao = DaoFactory.CreateDao<IArticleCommentDao>();
            IArticleResourceDao articleResourceDao = DaoFactory.CreateDao<IArticleResourceDao>();
            IArticleSectionDao articleSectionDao = DaoFactory.CreateDao<IArticleSectionDao>();

            // Ratings and comments are deleted before sections. Both can carry an article section
            // id.
            articleRatingDao.DeleteByArticleId(articleId);
            articleCommentDao.DeleteByArticleId(articleId);
            articleResourceDao.DeleteByArticleId(articleId);
            // Sections go last in this group because resources belong to a section (see
            // GetArticleResourceInformation).
            articleSectionDao.DeleteByArticleId(articleId);
        }

        /// <summary>
        /// Adds or updates an article section
        /// </summary>
        /// <param name="articleSection">The article section being added or updated</param>
        public void SaveArticleSection(ArticleSection articleSection)
        {
            IArticleSectionDao dao = DaoFactory.CreateDao<IArticleSectionDao>();
            dao.Save(articleSection);
        }

        /// <summary>
        /// Gets an ArticleSectionCollection object
        /// </summary>		
        /// <param name="articleId">The article id</param>
        public ArticleSectionCollection GetArticleSections(int articleId)
        {
            IArticleSectionDao dao = DaoFactory.CreateDao<IArticleSectionDao>();
            return dao.GetArticleSections(articleId);
        }

        /// <summary>
        /// Gets an ArticleCollection by order, articleTypeId and category page id
        /// </summary>
        /// <param name="contentType"> The category content type</param>
        /// <param name="contentIds">A comma delimited list of content ids</param>
        /// <param name="featuredLevel">
        /// Featured Identifier. 8 for none, 4 for level 1, 2 for level 2, and 1 for level 3
        /// </param>
        /// <param name="articleTypes">
        /// a comma delimited list of article type ids
        /// </param>
        /// <returns> An ArticleCollection</returns>
        public ArticleCollection GetContentArticlesByContentIdsFeaturedLevelsArticleTypes(ContentType contentType,
          string contentIds, int featuredLevel, string articleTypes, bool isArticleTemplate)
        {
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

            return articleDao.GetContentArticlesByContentIdsFeaturedLevelsArticleTypes(contentType,
                contentIds, featuredLevel, articleTypes, isArticleTemplate);
        }

        /// <summary>
        /// Gets an ArticleCommentCollection
        /// </summary>
        /// <param name="articleId">The article's id</param>
        /// <param name="startIndex">The startIndex</param>
        /// <param name="endIndex">The endIndex</param>
        /// <param name="startDate">The approvedStartDate</param>
        /// <param name="endDate">The approvedEndDate</param>		
        /// <returns>An ArticleCommentInformationCollection</returns>
        public ArticleCommentInformationCollection GetArticleComments(int articleId, int startIndex, int endIndex, DateTime? startDate, DateTime? endDate)
        {
            // Get the article comment collection
            IArticleCommentDao articleCommentDao = DaoFactory.CreateDao<IArticleCommentDao>();
            ArticleCommentCollection articleComments =
                articleCommentDao.GetArticleComments(articleId, startIndex, endIndex, startDate, endDate);

            // create a new collection
            ArticleCommentInformationCollection articleCommentInfoCollection = new ArticleCommentInformationCollection();

            foreach (ArticleComment articleComment in articleComments)
            {
                // The article is loaded once for each comment. A page of N comments costs N extra
                // article lookups.
                Article article = GetArticle(articleComment.ArticleId);
                ArticleCommentInformation articleCommentInfo = new ArticleCommentInformation();
                articleCommentInfo.Article = article;
                articleCommentInfo.Comment = articleComment;
                articleCommentInfoCollection.Add(articleCommentInfo);
            }

            return articleCommentInfoCollection;
        }

        /// <summary>
        /// Gets an ArticleCommentInformationCollection
        /// </summary>
        /// <param name="startDate">The approvedStartDate</param>
        /// <param name="endDate">The approvedEndDate</param>
        /// <returns>An ArticleCommentInformationCollection</returns>
        public ArticleCommentInformationCollection GetArticleCommentByDate(DateTime? startDate, DateTime? endDate)
        {
            // create a new collection
            ArticleCommentInformationCollection articleCommentInfoCollection =
                new ArticleCommentInformationCollection();
            IArticleCommentDao articleCommentDao = DaoFactory.CreateDao<IArticleCommentDao>();
            foreach (ArticleComment articleComment in articleCommentDao.GetArticleCommentByDate(startDate, endDate))
            {
                ArticleCommentInformation articleCommentInfo = new ArticleCommentInformation();
                articleCommentInfo.Comment = articleComment;
                articleCommentInfo.Article = GetArticle(articleComment.ArticleId);
                articleCommentInfoCollection.Add(articleCommentInfo);
            }

            return articleCommentInfoCollection;
        }

        /// <summary>
        /// Gets an AuthorCollection object
        /// </summary>
        /// <param name="siteId">The articleType's site. </param>
        /// <returns>A collection of Author objects.</returns>
        public AuthorCollection GetAuthors(int siteId)
        {
            IAuthorDao dao = DaoFactory.CreateDao<IAuthorDao>();
            return dao.GetAuthors(siteId);
        }

        /// <summary>
        /// Gets an AuthorCollection object useable for front end
        /// </summary>
        /// <param name="siteId">The articleType's site. </param>
        /// <returns>A collection of Author objects.</returns>
        public AuthorCollection GetEnabledAuthors(int siteId)
        {
            IAuthorDao dao = DaoFactory.CreateDao<IAuthorDao>();
            AuthorCollection authors = dao.GetAuthors(siteId);

            // Only authors with Enabled set are copied, in the order the DAO returned them.
            AuthorCollection a = new AuthorCollection();
            foreach (Author author in authors)
            {
                if (author.Enabled)
                {
                    a.Add(author);
                }
            }

            return a;
        }

        /// <summary>
        /// Gets an AuthorCollection object
        /// </summary>
        /// <param name="articleId">The article's id.</param>
        /// <returns>A collection of Author objects.</returns>
        public AuthorCollection GetAuthorsByArticle(int articleId)
        {
            IAuthorDao dao = DaoFactory.CreateDao<IAuthorDao>();
            return dao.GetAuthorsByArticle(articleId);
        }

        /// <summary>
        /// Gets an ArticleCollection object
        /// </summary>
        /// <param name="authorIds">The comma seperated author ids from which the
        /// collection of articles is going to be derived.</param>
        /// <param name="isArticleTemplate">Is the article template</param>
        /// <returns>A collection of Article objects.</returns>
        public ArticleCollection GetArticleByAuthorId(List<int> authorIds, bool isArticleTemplate)
        {
            IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
            return dao.GetArticleByAuthorId(ListToString(authorIds), isArticleTemplate);
        }

        /// <summary>
        /// Saves a Author Object to database
        /// </summary>
        /// <param name="author">The author</param>
        /// <param name="fixedUrl">The fiexedUrl</param>
        public void SaveAuthor(Author author, FixedUrl fixedUrl)
        {
            // The "AuthorProfile" page of the fixed URL's site supplies the id and name used in
            // the generated profile URL.
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            Page page = siteService.GetPage(fixedUrl.SiteId, "AuthorProfile");

            IAuthorDao dao = DaoFactory.CreateDao<IAuthorDao>();
            // The author is saved before the URL is built so that a new author already has the Id
            // that goes into ContentId, the path and the query string.
            dao.Save(author);

            // Update FixedUrl 
            fixedUrl.ContentId = author.Id;
            string authorName = author.FirstName + " " + author.LastName;
            // A URL that is already set is kept as it is. Only an empty URL is generated.
            if (String.IsNullOrEmpty(fixedUrl.Url))
            {
                // For page 12 named "AuthorProfile" and author 45, this yields
                // "/12-AuthorProfile/45-" followed by the formatted "First Last" and a closing
                // "/". The query string becomes "auid=45".
                fixedUrl.Url = "/" + page.Id + "-" + page.Name + "/" + author.Id + "-" + StringHelper.FormatUrl(authorName) + "/";
                fixedUrl.QueryString = "auid=" + author.Id.ToString(CultureInfo.InvariantCulture);
            }

            siteService.SaveFixedUrl(fixedUrl);
        }

        /// <summary>
        /// Method to save registered user for author
        /// </summary>
        /// <param name="author"></param>
        /// <param name="article"></param>
        /// <param name="fieldInformationCollection"></param>
        public void SaveRegisteredUserForAuthor(Author author, Article article, PublicUserFieldInformationCollection fieldInformationCollection,
          string profileEditUrl)
        {
            // get the userservice
            UserService userService = ServiceFactory.CreateService<UserService>();
            // determine if the user exists
            PublicUser publicUser = userService.GetPublicUser(article.SiteId, author.Email);

            // A user is created only when no public user with the author's email exists on the
            // article's site. Otherwise nothing is saved and no email is sent.
            if (publicUser == null)
            {
                // create default user
                publicUser = new PublicUser
                  {
                      SiteId = article.SiteId,
                      Email = author.Email,
                      Enabled = true
                  };
                // create a new login
                PublicUserLogin publicUserLogin = new PublicUserLogin();
                publicUserLogin.SiteId = article.SiteId;
                publicUserLogin.Email = author.Email;
                publicUserLogin.Password = userService.GenerateRandomPassword();
                // The plain password is copied here because the login's Password is replaced by
                // its hash inside the transaction. This copy is what gets emailed.
                string password = publicUserLogin.Password;
                // create a new profile
                PublicUserProfile publicUserProfile = new PublicUserProfile
                  {
                      FirstName = author.FirstName,
                      LastName = author.LastName,
                      CountryId = author.CountryId,
                      Company = author.Organization,
                  };

                // create top level object
                PublicUserInformation user = new PublicUserInformation
                  {
                      User = publicUser,
                      Login = publicUserLogin,
                      Profile = publicUserProfile
                  };

                // add fields
                user.Fields.AddRange(fieldInformationCollection);

                // The user, login, profile and fields commit together. The child rows need
                // user.User.Id, so the user is saved first.
                using (TransactionScope trans = new TransactionScope())
                {
                    userService.SavePublicUser(user.User);

                    // An Id of 0 marks a login not yet stored. Only then is the password hashed
                    // and saved, so a stored hash is never hashed a second time.
                    if (user.Login != null && user.Login.Id == 0)
                    {
                        user.Login.Password = userService.HashPassword(user.Login.Password);
                        // PublicUserId can only be set after SavePublicUser has assigned the
                        // user's Id.
                        user.Login.PublicUserId = user.User.Id;
                        userService.SavePublicUserLogin(user.Login);
                    }

                    if (user.Profile != null)
                    {
                        user.Profile.PublicUserId = user.User.Id;
                        userService.SavePublicUserProfile(user.Profile);
                    }

                    if (user.Fields != null)
                    {
                        foreach (PublicUserFieldInformation field in user.Fields)
                        {
                            // Every field is pointed at the new user before the batch save.
                            field.UserField.PublicUserId = user.User.Id;
                        }

                        userService.SavePublicUserFieldInformation(user.Fields, true);
                    }

                    trans.Complete();
                }
                // email the password
                EmailPassword(profileEditUrl, publicUserLogin, password);

            }
        }

        private void EmailPassword(string profileEditUrl, PublicUserLogin userLogin, string password)
        {
            EmailService emailService = ServiceFactory.CreateService<EmailService>();
            emailService.EmailRegisteredUser(userLogin, profileEditUrl, password);
        }

        /// <summary>
        /// Gets the AuthorObject by authorId
        /// </summary>
        /// <param name="authorId">The authorId</param>
        /// <returns>An Author</returns>
        public Author GetAuthor(int authorId)
        {
            IAuthorDao dao = DaoFactory.CreateDao<IAuthorDao>();
            return dao.GetById(authorId);
        }
        #region Helper Methods

        /// <summary>
        /// Gets an ArticleCollection by order, section, contentTypes and category page id
        /// </summary>
        /// <param name="contentType"> The article content type</param>
        /// <param name="contentIds">A list of contentIds</param>
        /// <param name="featuredLevel">
        /// Featured Identifier. 8 for none, 4 for level 1, 2 for level 2, and 1 for level 3
        /// </param>
        /// <param name="articleTypes">
        /// a list of article type ids
        /// </param>
        /// <param name="isArticleTemplate">
        /// Bool is the article is a template
        /// </param>
        /// <param name="siteId">
        /// The Site Id
        /// </param>
        /// <returns> An ArticleCollection</returns>
        public ArticleCollection GetArticleCollection(ContentType contentType, List<int> contentIds, int featuredLevel, List<int> articleTypes,
            bool isArticleTemplate, int? siteId)
        {
            ArticleCollection articles = new ArticleCollection();

            // Category content walks the category and its parents (see
            // GetCatergoryAssociateArticles). Article content filters associations in memory. Any
            // other content type is filtered by the DAO.
            if (contentType == ContentType.Category)
            {
                articles = GetCatergoryAssociateArticles(contentIds, featuredLevel, articleTypes, siteId);
            }
            else if (contentType == ContentType.Article)
            {
                ContentService contentService = ServiceFactory.CreateService<ContentService>();
                ContentToContentInformationCollection contentAssociations =
                    contentService.GetContentToContentInformationCollection(contentType, ContentType.Article,
                      ListToString(contentIds), siteId);

                foreach (ContentToContentInformation contentToContentInformation in contentAssociations)
                {
                    bool addArticle = false;

                    // With a non-empty type list, an article must match one of the listed types
                    // and the template flag. With an empty list, only the template flag is
                    // checked.
                    if (articleTypes.Count > 0)
                    {
                        addArticle = articleTypes.Contains(contentToContentInformation.Article.TypeId) && contentToContentInformation.Article.IsArticleTemplate == isArticleTemplate;
                    }
                    else
                    {
                        addArticle = contentToContentInformation.Article.IsArticleTemplate == isArticleTemplate;
                    }

                    // A featuredLevel of 0 switches off featured filtering.
                    if (addArticle && featuredLevel != 0)
                    {
                        // featuredLevel is a bit mask (8 none, 4 level 1, 2 level 2, 1 level 3).
                        // With a mask of 6, articles featured at level 1 or level 2 pass.
                        addArticle = (contentToContentInformation.Article.FeaturedIdentifier & featuredLevel) > 0;
                    }

                    if (addArticle)
                    {
                        articles.Add(contentToContentInformation.Article);
                    };
                }
            }
            else
            {
                articles = GetContentArticlesByContentIdsFeaturedLevelsArticleTypes
                (contentType, ListToString(contentIds), featuredLevel, ListToString(articleTypes),
                    isArticleTemplate);
            }

            return articles;
        }

        /// <summary>
        /// Gets A random collection of related articles
        /// </summary>
        /// <param name="contentId">Content Id to find similar content</param>
        /// <param name="contentType">The ContentType of the contentId param</param>
        /// <param name="associatedContentType">The ContentType of the articles</param>
        /// <param name="maxRandomNumber">Max Random Number</param>
        /// <param name="minRandomNumber">MinRandomNumber</param>
        /// <param name="siteId">The Site Id</param>
        /// <param name="associatedSiteId">Associated Site Id</param>
        /// <param name="numberOfArticles">Number Of Articles</param>
        /// <returns>An ArticleCollection</returns>
        public ArticleCollection GetRandomizedRealtedArticleCollection(int contentId, ContentType contentType, ContentType associatedContentType, int maxRandomNumber, int minRandomNumber,
            int siteId, int associatedSiteId, int numberOfArticles)
        {
            IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

            return articleDao.GetRandomizedRealtedArticleCollection(contentId,
                contentType, associatedContentType, maxRandomNumber, minRandomNumber, siteId, associatedSiteId, numberOfArticles);
        }

        /// <summary>
        /// Gets the FeaturedIdentifier value by sum of boolean.
        /// </summary>
        /// <param name="level1">bool level1</param>
        /// <param name="level2">bool level2</param>
        /// <param name="level3">bool level3</param>
        /// <param name="levelNone">bool levelNone</param>
        /// <returns>An integer</returns>
        public int GetFeaturedIdentifier(bool levelNone, bool level1, bool level2, bool level3)
        {
            // Each flag sets one bit: none=8, level 1=4, level 2=2, level 3=1. For example,
            // levelNone with level2 gives 8+2=10.
            bool normalLevel = levelNone;
            int l1 = Convert.ToInt32(normalLevel) * 8;
            int level1Val = Convert.ToInt32(level1) * 4;
            int level2Val = Convert.ToInt32(level2) * 2;
            int level3Val = Convert.ToInt32(level3);
            return level1Val + level2Val + level3Val + l1;
        }

        private ArticleCollection GetCatergoryAssociateArticles(List<int> contentIds, int featuredLevel, List<int> articleTypes, int? siteId)
        {
            ArticleCollection articles = new ArticleCollection();
            ContentService contentService = ServiceFactory.CreateService<ContentService>();
            CategoryService categoryService = ServiceFactory.CreateService<CategoryService>();
            // Loop through the category ids
            foreach (int contentId in contentIds)
            {
                // Once any articles have been collected, the remaining content ids are skipped.
                // The result therefore comes from the first category in the list that yields
                // articles.
                if (articles.Count == 0)
                {
                    // Articles attached to the category itself come first. Those attached to its
                    // parents follow, so an article linked at several levels can appear more than
                    // once.
                    CategoryCollection categoryHierarchy = categoryService.GetParentsHierarchy(contentId);
                    ContentToContentCollection contentAssociations = new ContentToContentCollection();
                    contentAssociations.AddRange(contentService.
                        GetContentToContentByContentTypesAssociatedContentId(ContentType.Article,
                        ContentType.Category, contentId, siteId)
                        );
                    // Loop through the parents hierarchy
                    for (int i = categoryHierarchy.Count; i > 0; i--)
                    {
                        // Get collection of articles associated with the parent category
                        contentAssociations.AddRange(contentService.
                            GetContentToContentByContentTypesAssociatedContentId(ContentType.Article, ContentType.Category,
                            categoryHierarchy[i - 1].Id, siteId)
                            );
                    }
                    // Add the allowable articles into the collection
                    foreach (ContentToContent contentToContent in contentAssociations)
                    {
                        // Each association is loaded as a full article and filtered by type and
                        // featured level. Articles that fail the filter are dropped.
                        Article article = CategoryArticleAssociationFilter(contentToContent.ContentId, articleTypes, featuredLevel);
                        if (article != null)
                        {
                            articles.Add(article);
                        }
                    }
                }
            }

            return articles;
        }

        private Article CategoryArticleAssociationFilter(int articleId, List<int> articleTypes, int featuredLevel)
        {
            Article article = GetArticle(articleId);
            Article a = null;

            // An empty type list accepts every article type.
            if (articleTypes.Count > 0)
            {
                foreach (int articleType in articleTypes)
                {
                    if (article.TypeId == articleType)
                    {
                        a = article;
                        break;
                    }
                }
            }
            else
            {
                a = article;
            }

            if (a != null)
            {
                // An exact match covers featuredLevel 0 when the article's identifier is also 0.
                // Otherwise any shared bit is enough, so mask 12 accepts an article featured at
                // level 1 (4).
                if (a.FeaturedIdentifier == featuredLevel || (a.FeaturedIdentifier & featuredLevel) > 0)
                {
                    return a;
                }
            }
            return null;
        }

        /// <summary>
        /// Takes a list of int and seperates them by a delimiter
        /// </summary>
        /// <param name="list">List of int</param>
        /// <returns>A string of ids</returns>
        public string ListToString(List<int> list)
        {
            // A null or empty list gives an empty string. [3, 7, 9] gives "3,7,9".
            string objectIds = string.Empty;

            if (list != null)
            {
                foreach (int id in list)
                {
                    if (String.IsNullOrEmpty(objectIds))
                    {
                        // The invariant culture keeps the ids as plain digits whatever the thread
                        // culture is.
                        objectIds = id.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        objectIds = objectIds + "," + id.ToString(CultureInfo.InvariantCulture);
                    }
                }
            }

            return objectIds;
        }

        /// <summary>
        /// Gets the article rating by user id
        /// </summary>
        /// <param name="articleId">The article id</param>
        /// <param name="userId">The user id</param>
        /// <param name="articleSectionId">The article section id</param>
        /// <returns>A Article rating</returns>
        public ArticleRating GetArticleRatingByUserId(int articleId, int userId, int? articleSectionId)
        {
            IArticleRatingDao dao = DaoFactory.CreateDao<IArticleRatingDao>();
            return dao.GetArticleRatingByUserId(articleId, userId, articleSectionId);
        }

        /// <summary>
        /// Gets a ResourceInformationCollection
        /// </summary>
        /// <param name="sectionId">The id of the Article Section</param>
        /// <returns>ResourceInformationCollection</returns>
        public ResourceInformationCollection GetArticleResourceInformation(int sectionId)
        {
            IArticleResourceDao dao = DaoFactory.CreateDao<IArticleResourceDao>();
            ArticleResourceCollection articleResources = dao.GetArticleResource(sectionId);
            IArticleResourceAttributeDao attrDao = DaoFactory.CreateDao<IArticleResourceAttributeDao>();
            ResourceInformationCollection resourceInfoCollection = new ResourceInformationCollection();

            foreach (ArticleResource articleResource in articleResources)
            {
                ArticleResourceAttributeCollection attributes = new ArticleResourceAttributeCollection();
                // The attributes for each resource are fetched separately and copied into the
                // resource's own attribute collection.
                attributes = attrDao.GetResourceAttribute(articleResource.Id);

                ResourceInformation articleResourceInfo = new ResourceInformation();
                articleResourceInfo.ArticleResource = articleResource;
                articleResourceInfo.ArticleResourceAttributeCollection.AddRange(attributes);
                resourceInfoCollection.Add(articleResourceInfo);
            }

            return resourceInfoCollection;
        }

        /// <summary>
        /// This builds the comma-separated id string from the articles' Ids. A null or empty list
        /// gives an empty string. Articles with Ids 3 and 7 give "3,7".
        /// </summary>
        public string ArticleListToString(List<Article> list)
        {
            string objectIds = string.Empty;

            if (list != null)
            {
                foreach (Article article in list)
                {
                    if (String.IsNullOrEmpty(objectIds))
                    {
                        objectIds = article.Id.ToString(CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        objectIds = objectIds + "," + article.Id.ToString(CultureInfo.InvariantCulture);
                    }
                }
            }

            return objectIds;

        }
        #endregion
    }
}
