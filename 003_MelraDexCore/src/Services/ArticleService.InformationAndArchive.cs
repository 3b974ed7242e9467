/*
 * Saves an article together with its custom properties, section mappings, content links and
 * authors in one transaction. It also renders review notification emails from templates and hands
 * article, author, vendor and archive operations to DAOs and sibling services. Email rendering
 * runs from ProcessReviewTypeHtmlTemplate through SetReviewTypeEmailContext into
 * ProcessEmailTemplate. A Hashtable carries the values the template processor reads, and rendering
 * is skipped unless it holds a "context" entry. No instance fields are used here; each method gets
 * the DAOs and services it needs from the factories when it runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Templating;
using MelraDex.Core.Data.Dao.Interfaces;

using System.Net.Mail;
using System.Xml.Serialization;


using SYS = System;
using SYSDA = System.Data;
using SYSTRANS = System.Transactions;
using DAOI = MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Dto.Sync.ArticleSync;

namespace MelraDex.Core.Services
{
    public partial class ArticleService : ServiceBase, IArticleService
{
   
        /// <summary>
        /// The article is saved first, then its custom properties, section mappings, content links
        /// and authors, all inside one TransactionScope. If any step throws, Complete is never
        /// reached, so writes that enlisted in the ambient transaction are rolled back rather than
        /// left half-saved.
        /// </summary>
        public void SaveArticleInformation(ArticleInformation articleInformation, AuthorCollection authorCollection)
    {
        ContentService contentService = ServiceFactory.CreateService<ContentService>();
        using (SYSTRANS.TransactionScope scope = new SYSTRANS.TransactionScope())
        {
            //Save the article
            this.SaveArticle(articleInformation.Article);
            ArticleCustomPropertyDao articleCustomPropertyDao = new ArticleCustomPropertyDao();

            foreach (ArticleCustomProperty articleCustomProperty in articleInformation.ArticleCustomProperties)
            {
                // The Id is read after SaveArticle has run, so an Id assigned by that save reaches
                // each property.
                articleCustomProperty.ArticleId = articleInformation.Article.Id;
                articleCustomPropertyDao.Save(articleCustomProperty);
            }

            // Unlike the loop above, ArticleId is not set here, so each rating is saved with
            // whatever ArticleId it already holds.
            foreach (ArticleCustomProperty articleRatingReviewRating in articleInformation.ArticleRatingReviewRatings)
            {
                articleCustomPropertyDao.Save(articleRatingReviewRating);
            }

            //Save Article Sections
            this.UpdateMappingReviewArticleSections(articleInformation.Sections, articleInformation.ArticleMappingSectionResources);

            //Save ContentToContents 
            foreach (ContentToContent contentToContent in articleInformation.AssociatedContents)
            {
                contentService.SaveContentToContent(contentToContent);
            }

            // A null or empty author collection skips the author saves without touching the rest
            // of the transaction.
            if (authorCollection != null && authorCollection.Any())
            {
                IAuthorDao iauthorDao = DaoFactory.CreateDao<IAuthorDao>();

                foreach (Author author in authorCollection)
                {
                    iauthorDao.Save(author);
                }
            }

            // Commits only after every save has succeeded; leaving the using block without this
            // call discards the transaction.
            scope.Complete();
        }
    }

       

    /// <summary>
    /// Builds a ReviewDetail from the site, review type and article ids and stores it under the
    /// "context" key that ProcessEmailTemplate requires. Hashtable.Add throws if "context" is
    /// already present, so this must be called only once per Hashtable.
    /// </summary>
    public void SetReviewTypeEmailContext(ReviewType reviewType, Hashtable context, Article article, bool verificationCopyEmail = false)
    {
        int Popuporslideout = 100;
        // Setup the context
        ReviewDetail reviewDetail = new ReviewDetail(reviewType.SiteId, reviewType.Id, article.Id, Popuporslideout, verificationCopyEmail);

        context.Add("context", reviewDetail);
    }



    /// <summary>
    /// Returns an empty string when reviewType is null or emailType is neither ConfirmationEmail
    /// nor PublishedEmail. Both template kinds are rendered against the same context, which holds
    /// the ReviewDetail and a scripting helper.
    /// </summary>
    public string ProcessReviewTypeHtmlTemplate(ReviewType reviewType, Article article, ReviewEmailType emailType , bool addVerificationLink = false)
    {
        string outputHtml = string.Empty;

        // Use HashTable to store context for the Extensibility parser
        Hashtable context = new Hashtable();

        if (reviewType != null)
        {
            this.SetReviewTypeEmailContext(reviewType, context, article, addVerificationLink);
            // Exposes the helper to templates under the name "util".
            context.Add("util", new ScriptingContentHelper());

            if (emailType == ReviewEmailType.ConfirmationEmail)
            {
                // A confirmation email for an article with no related products falls back to the
                // product name recorded in the article's metadata resource, so the template still
                // has one product to show.
                if (context.ContainsKey("context") && !((ReviewDetail)context["context"]).ArticleDetail.GetRelatedProducts().Any())
                {
                    // Only the first section returned for the article is searched.
                    var articleSection = GetArticleSections(((ReviewDetail)context["context"]).ArticleDetail.Article.Id).FirstOrDefault();
                    if (articleSection != null)
                    {
                        // Picks the first Metadata resource that is not derived from a template
                        // resource (TemplateArticleResourceId has no value).
                        var articleResourceCollection = GetArticleResourceInformation(articleSection.Id).FirstOrDefault(item => item.ArticleResource.ArticleResourceType == ResourceType.Metadata && !item.ArticleResource.TemplateArticleResourceId.HasValue);
                        if (articleResourceCollection != null)
                        {
                            var metadata = GetMetaDataResource(articleResourceCollection.ArticleResource, articleResourceCollection.ArticleResourceAttributeCollection);
                            if (metadata != null && !string.IsNullOrEmpty(metadata.ReviewProductName))
                            {
                                // The product exists only in memory, with Id 0 and the name from
                                // the metadata, and is added to the ReviewDetail already held in
                                // the context.
                                Product product = new Product()
                                {
                                    Id = 0,
                                    Name = metadata.ReviewProductName
                                };
                                ((ReviewDetail)context["context"]).AddRelatedProduct(product);
                            }
                        }
                    }
                }
                outputHtml = this.ProcessEmailTemplate(reviewType.ConfirmationEmailTemplate, context);
            }
            else if (emailType == ReviewEmailType.PublishedEmail)
            {
                outputHtml = this.ProcessEmailTemplate(reviewType.PublishedEmailTemplate, context);
            }
        }

        return outputHtml;
    }


    /// <summary>
    /// Returns an empty string when the template is empty, the context is null, or the context
    /// lacks "context". A TemplateProcessException is logged and also yields an empty string; any
    /// other exception propagates to the caller.
    /// </summary>
    public string ProcessEmailTemplate(string emailTemplateString, Hashtable context)
    {
        string returnValue = string.Empty;

        // Evaluate the context
        if (!string.IsNullOrEmpty(emailTemplateString) && context != null && context.ContainsKey("context"))
        {
            Processor processor = new Processor();

            try
            {
                returnValue = processor.Process(emailTemplateString, context);
            }                
            catch (TemplateProcessException ex)
            {
                Log.Error(ex);
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Get the articles by article type, date range and title
    /// </summary>
    public ArticleCollection GetArticles(int siteId, string sortBy, int? startIndex, int? endIndex, string articleTypeIds,
                                            DateTime? startDate, DateTime? endDate, string title)
    {
        IArticleDao iArticleDao = DaoFactory.CreateDao<IArticleDao>();

        return iArticleDao.GetArticles(siteId, sortBy, startIndex, endIndex, articleTypeIds, startDate, endDate, title, null, null);
    }

    public ArticleAuthorCollection GetArticleAuthors(int articleId)
    {
        IArticleAuthorDao iArticleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();

        return iArticleAuthorDao.GetArticleAuthors(articleId);
    }

    /// <summary>
    /// FieldText must parse as an integer id; otherwise the result is empty. PredefinedFieldId 8
    /// resolves the id to a country name and 1 to salutation text, and any other value gives an
    /// empty string. For example, FieldText "12" with PredefinedFieldId 8 returns the name of
    /// country 12, or empty if no country is found.
    /// </summary>
    public string GetFieldOptionsForPredefinedDropDownList(FieldInfo fieldInfo)
    {
        string fieldOption = string.Empty;
        UserService userService = ServiceFactory.CreateService<UserService>();
        int entityId;
           
        if (int.TryParse(fieldInfo.FieldText, out entityId))
        {
            if (fieldInfo.FieldEntity.PredefinedFieldId == 8)
            {
                Country entityCountry = userService.GetCountry(entityId);
                fieldOption = entityCountry != null ? entityCountry.Name : string.Empty;
            }

            if (fieldInfo.FieldEntity.PredefinedFieldId == 1)
            {
                Salutation entitySalutation = userService.GetSalutation(entityId);
                fieldOption = entitySalutation != null ? entitySalutation.Text : string.Empty;
            }
        }

        return fieldOption;
    }

    public ArticleAuthorCollection GetArticleAuthorsByAuthorId(int authorId)
    {
        IArticleAuthorDao articleAuthorDao = DaoFactory.CreateDao<IArticleAuthorDao>();

        return articleAuthorDao.GetArticleAuthorsByAuthorId(authorId);
    }

    /// <summary>
    /// Saves the whole article through the DAO's Save, so every field the DAO writes is persisted,
    /// not only the title.
    /// </summary>
    public void UpdateArticleTitle(Article article)
    {
        IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

        articleDao.Save(article);
    }

    /// <summary>
    /// True only for a non-template article with an ArticleTemplateId whose resolved
    /// ArticleTypeTemplate is referenced by a review type for this site and article type.
    /// </summary>
    public bool IsReviewArticle(int articleId,int siteId)
    {
        bool returnValue = false;

        Article article = this.GetArticle(articleId);

        if (article != null && !article.IsArticleTemplate)
        {
            if (article.ArticleTemplateId.HasValue)
            {
                ArticleTypeTemplate atTemplate = GetArticleTypeTemplate(article.TypeId, article.ArticleTemplateId.Value);
                IEnumerable<ReviewType> reviewTypes = GetReviewTypeBySiteIdArticleTypeId(siteId, article.TypeId);
                returnValue = reviewTypes.Any(rt => rt.ArticleTypeTemplateId == atTemplate.Id);
            }
        }

        return returnValue;
    }

    /// <summary>
    /// Entries whose VendorId is zero or negative are dropped, and each remaining entry loads its
    /// vendor with a separate GetVendor call.
    /// </summary>
    public FeaturedVendorArticleInformationCollection GetFeaturedVendorArticles(int siteId, int startIndex, int endIndex,
                                                                            string articleTypeIds)
    {

        FeaturedVendorArticleInformationCollection returnCollection = new FeaturedVendorArticleInformationCollection();
        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        ProductService productService = ServiceFactory.CreateService<ProductService>();
         
        FeaturedVendorArticleInformationCollection collection = dao.GetFeaturedVendorArticles(siteId, startIndex, endIndex, articleTypeIds);

        collection.ToList().ForEach(info =>
                                     {
                                         if (info.VendorId > 0)
                                         {
                                             returnCollection.Add(
                                                 new FeaturedVendorArticleInformation
                                                     {
                                                         Article = info.Article,
                                                         Vendor = productService.GetVendor(info.VendorId)
                                                     });
                                         }
                                     });

        // TotalCount is copied from the DAO result, so it also counts entries dropped by the
        // vendor filter.
        returnCollection.TotalCount = collection.TotalCount;

        return returnCollection;
    }
 
    public ArticleCollection GetProductReviewsByProductId(int productId, int startIndex, int endIndex, int siteId)
    {
        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        
        return dao.GetProductReviewsByProductId(productId, startIndex, endIndex, siteId);
    }

    /// <summary>
    /// Converts a 1-based page number into an inclusive 1-based row range. For example, pageNumber
    /// 3 with pageSize 10 gives rows 21 to 30, and pageNumber 1 gives rows 1 to 10.
    /// </summary>
    public ArticleCollection GetArticlesForSiteWithPaging(int siteId, int pageNumber, int pageSize)
    {
        int startIndex = (pageNumber - 1) * pageSize + 1;
        int endIndex = pageNumber * pageSize;

        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();

        return dao.GetArticlesForSiteWithPaging(siteId, startIndex, endIndex);
    }

    public void UpdateArchivedByArtcle(DateTime lastRunDate)
    {
        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        dao.UpdateArchivedByArtcle(lastRunDate);
    }

    /// <summary>
    /// lastProcessedArticleId and articleLimit are passed through unchanged, so any batching they
    /// drive happens in the DAO.
    /// </summary>
    public List<int> GetArchivingArticleIdsList(int lastProcessedArticleId, int articleLimit)
    {
        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        return dao.GetArchivingArticleIdsList(lastProcessedArticleId, articleLimit);
    }

    public void RemoveArchivedArticleAndRelations(int articleId)
    {
        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        dao.RemoveArchivedArticleAndRelations(articleId);
    }

    public ArticleSyncDto GetArticleHierarchyForArchiveService(int articleId)
    {
        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        return dao.GetArticleHierarchyForArchiveService(articleId);
    }

    /// <summary>
    /// Sets the article's flags before the DAO restores it. A deleted article comes back disabled,
    /// unpublished and no longer deleted. Any other article is published.
    /// </summary>
    public void RestoreArchivedArticle(Article article)
    {
        if (article.Deleted)
        {
            article.Enabled = false;
            article.Published = false;
            article.Deleted = false;
        }
        else
        {
            article.Published = true;
            // An article is enabled only when neither StartDate nor EndDate is set; with either
            // date present, Enabled keeps its current value.
            if (article.StartDate == null && article.EndDate == null)
                article.Enabled = true;
        }

        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        dao.RestoreArchivedArticle(article);
    }

    public void ResetNonArchivableArticles()
    {
        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        dao.ResetNonArchivableArticles();
    }

    public ArticleCollection GetArticlesByArticleIds(string articleIds)
    {
         IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        return dao.GetArticlesByArticleIds(articleIds);
    }

    public void UpdateArticleArchiveStatus(int articleId)
    {
         IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
        dao.UpdateArticleArchiveStatus(articleId);
    }

    public void SaveArticleSectionWithIdentity(ArticleSection articleSection)
    {
        IArticleSectionDao dao = DaoFactory.CreateDao<IArticleSectionDao>();

        dao.SaveArticleSectionWithIdentity(articleSection);
    }

    public ArticleTypeCollection GetArticleTypesByArticleTypeIds(string articleTypeIds)
    {
        IArticleTypeDao dao = DaoFactory.CreateDao<IArticleTypeDao>();

        return dao.GetArticleTypesByArticleTypeIds(articleTypeIds);
    }

    /// <summary>
    /// Every argument, including number and allArticles, is passed to the DAO unchanged.
    /// </summary>
    public ArticleCollection GetArticlesByArticleTypeAndSearchOptions(int number, int articleId, string articleTypeIds, string searchoptionIds, int siteId, bool allArticles)
    {
        IArticleDao dao = DaoFactory.CreateDao<IArticleDao>();
         
        return dao.GetArticlesByArticleTypeAndSearchOptions(number, articleId, articleTypeIds, searchoptionIds, siteId, allArticles);
    }


    }
}
