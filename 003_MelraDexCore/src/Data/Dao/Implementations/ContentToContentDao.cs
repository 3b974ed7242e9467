/*
 * Stores and queries links between two content items: each link pairs a content id, type and site
 * with an associated content id, type and site, plus a sort order. Generic insert, update, select
 * and delete go through BaseDao, which is given the four procedure names and the two mapping
 * overrides below. Each query method creates a database from the default configuration, fills a
 * stored-procedure command, reads rows and turns each one into an entity with
 * PopulateEntityFromReader. The paged queries also read a pageCount output into TotalCount once
 * the reader is closed. Save flags any product end of a link before saving, and
 * RestoreContentToContent reuses the parameter mapping and copies the generated id and date back
 * onto the entity.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.UI.Articles;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// BaseDao&lt;ContentToContent&gt; supplies the generic save, select and delete flow. This
    /// class fills in the procedure names and the column and parameter mapping that flow needs, and
    /// adds the specialised queries that follow.
    /// </summary>
    [Interceptor(typeof(CachingInterceptor))]
    public class ContentToContentDao : BaseDao<ContentToContent>, IContentToContentDao
    {
        /// <summary>
        /// These four names are the procedures that the base class's delete, insert, select and
        /// update paths run. Changing one here redirects that operation for every ContentToContent
        /// handled by this DAO.
        /// </summary>
        protected override string DeleteStoredProcedureName { get { return "adminPlatform_DeleteContentToContent"; } }

        protected override string InsertStoredProcedureName { get { return "adminPlatform_AddContentToContent"; } }

        protected override string SelectStoredProcedureName { get { return "publicPlatform_GetContentToContentDetail"; } }
        
        protected override string UpdateStoredProcedureName { get { return "adminPlatform_UpdateContentToContent"; } }        

        /// <summary>
        /// Maps one reader row onto an entity. Every query in this class that returns links reuses
        /// it, so each result set it reads must carry the seven columns below, plus any the base
        /// reads.
        /// </summary>
        protected override void PopulateEntityFromReader(MelraDex.Core.Data.NullableDataReader reader, ContentToContent entity)
        {
            // The base call runs first, so any field it shares with the assignments below ends up
            // with the value set here.
            base.PopulateEntityFromReader(reader, entity);

            entity.AssociatedContentId = reader.GetInt32("associated_content_id");
            // Type ids are stored as integers and cast straight to ContentType. An id with no
            // matching enum member still casts, giving an unnamed enum value rather than an error.
            entity.AssociatedContentType = (ContentType) reader.GetInt32("associated_content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
            entity.ContentType = (ContentType) reader.GetInt32("content_type_id");
            entity.SiteId = reader.GetInt32("site_id");
            entity.AssociatedSiteId = reader.GetInt32("associated_site_id");
            entity.SortOrder = reader.GetInt32("sort_order");
        }

        /// <summary>
        /// Adds one input parameter per link field. RestoreContentToContent reuses this method, so
        /// these parameter names must match the insert, update and restore procedures alike.
        /// </summary>
        protected override void PopulateParametersFromEntity(Microsoft.Practices.EnterpriseLibrary.Data.Database db, DbCommand command, ContentToContent entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "associatedContentId", DbType.Int32, entity.AssociatedContentId);
            // The enum goes through int? so the procedure receives its integer id.
            db.AddInParameter(command, "associatedContentTypeId", DbType.Int32, (int?)entity.AssociatedContentType);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int?)entity.ContentType);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "associatedSiteId", DbType.Int32, entity.AssociatedSiteId); 
            db.AddInParameter(command, "sortOrder", DbType.Int32, entity.SortOrder);
        }

        /// <summary>
        /// Before the base save runs, each end of the link that is a product is flagged as having
        /// modified content. The two checks are independent: a product-to-product link flags both
        /// products, a product-to-article link flags only the product, and an article-to-article
        /// link flags none.
        /// </summary>
        public override void Save(ContentToContent entity)
        {
            // A new factory and product DAO are built on every save, even when neither end turns
            // out to be a product.
            DaoFactory daoFactory = new DaoFactory();
            IProductDao productDao = daoFactory.CreateDao<IProductDao>();
            // ONLY UPDATE THE LAST MODIFIED DATE OF PRODUCTS!!! 
            // This is because ContentToContent Mapping might be Other Content to Other Content or Article to Article
            // and updating the last modified date for anything other than product is an waste

            if (entity.ContentType == ContentType.Product) {
                // The product DAO takes ids as a string, so the single id is converted first;
                // ContentId 42, for example, is sent as "42".
                productDao.UpdateProductContentModifiedStatus(entity.ContentId.ToString(), true);
            }

            if (entity.AssociatedContentType == ContentType.Product) {
                productDao.UpdateProductContentModifiedStatus(entity.AssociatedContentId.ToString(), true);
            }
            // The base save runs after the product flags are set. If it throws, the products stay
            // flagged even though the link was not stored.
            base.Save(entity);
        }

        //contentId is optional
        public ContentToContentCollection GetContentToContentByContentTypes(int siteId, ContentType contentType, Nullable<ContentType> associatedContentType, Nullable<Int32> contentId)
        {
            // Every query builds its own database object and command from the default
            // configuration, so nothing is shared between calls.
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetContentToContentByContentTypes");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int?)contentType);
            // A null associatedContentType or contentId is passed through as a null value rather
            // than an id. How null is treated is decided by the procedure.
            database.AddInParameter(command, "associatedContentTypeId", DbType.Int32, (int?)associatedContentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);

            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            // Each row becomes a new entity. The using block disposes the reader, and when no rows
            // come back the method returns an empty collection, not null.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);
                }
            }

            return contentToContentCollection;
        }

        //overloaded GetContentToContentByContentTypes with one in database for all contents with pagecount
        public ContentToContentCollection GetContentToContentByContentTypes(int siteId, ContentType contentType, Nullable<ContentType> associatedContentType, Nullable<Int32> contentId, Nullable<Int32> associatedContentId, int pageStart, int pageEnd)
        {
            // Paged variant: pageStart and pageEnd are passed to the procedure to bound the
            // returned rows, and the pageCount output is copied into TotalCount for the caller.
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetContentToContentByContentTypeList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int?)contentType);
            database.AddInParameter(command, "associatedContentTypeId", DbType.Int32, (int?)associatedContentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "associatedContentId", DbType.Int32, associatedContentId);
            database.AddInParameter(command, "pageStart", DbType.Int32, pageStart);
            database.AddInParameter(command, "pageEnd", DbType.Int32, pageEnd);
            // The output parameter has to be declared before execution so the procedure can write
            // it. The trailing 0 is its declared size.
            database.AddOutParameter(command, "pageCount", DbType.Int32, 0);
            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);

                }
            }
            // This is read only after the using block has closed the reader, because ADO.NET fills
            // output parameters only once the reader is closed. Reading it inside the loop would
            // not give the procedure's value.
            contentToContentCollection.TotalCount = (int?)database.GetParameterValue(command, "pageCount");
            return contentToContentCollection;
        }

        //used for Admin many to many association

        public ContentToContentCollection GetContentAssociations(ContentType contentType, int contentId, int pageStart, int pageEnd)
        {
            // Returns the links for one content item, paged like the overload above. No site id is
            // passed, so the result is not limited to one site by this code.
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetContentToContentByContentIdOrAssociatedContentIdList");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int?)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "pageStart", DbType.Int32, pageStart);
            database.AddInParameter(command, "pageEnd", DbType.Int32, pageEnd);
            database.AddOutParameter(command, "pageCount", DbType.Int32, 0);

            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);

                }
            }
            contentToContentCollection.TotalCount = (int?)database.GetParameterValue(command, "pageCount");
            return contentToContentCollection;
        }
        /// <summary>
        /// Runs the same procedure with the same parameters as GetContentAssociations, but wraps
        /// each mapped link in a VendorToContentAssociation. Only its ContentToContent property is
        /// set here; any other properties keep their defaults.
        /// </summary>
        public VendorToContentAssociationCollection GetVendorContentAssociations(ContentType contentType, int contentId, int pageStart, int pageEnd)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetContentToContentByContentIdOrAssociatedContentIdList");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int?)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "pageStart", DbType.Int32, pageStart);
            database.AddInParameter(command, "pageEnd", DbType.Int32, pageEnd);
            database.AddOutParameter(command, "pageCount", DbType.Int32, 0);

            VendorToContentAssociationCollection vendorToContentAssociationCollection = new VendorToContentAssociationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);

                    VendorToContentAssociation vendorToContentAssociation = new VendorToContentAssociation();
                    vendorToContentAssociation.ContentToContent = contentToContent;

                    vendorToContentAssociationCollection.Add(vendorToContentAssociation);
                }
            }
            // As with the other paged queries, the total is read after the reader is disposed so
            // the output value is available.
            vendorToContentAssociationCollection.TotalCount = (int?)database.GetParameterValue(command, "pageCount");

            return vendorToContentAssociationCollection;
        }

        /// <summary>
        /// Removes links for a whole site in one procedure call. Unlike Save, no product content
        /// flags are raised on this path.
        /// </summary>
        public void DeleteContentToContent(int siteId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteContentToContentBySiteIdList");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Here the content type and site are optional and the associated type is required, the
        /// reverse of the first GetContentToContentByContentTypes overload.
        /// </summary>
        public ContentToContentCollection GetContentToContentByContentTypesAssociatedContentId(Nullable<ContentType> contentType, ContentType associatedContentType, Nullable<Int32> associatedContentId, Nullable<Int32> siteId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetContentToContentByContentTypesAssociatedContentId");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int?)contentType);
            database.AddInParameter(command, "associatedContentTypeId", DbType.Int32, (int?)associatedContentType);
            database.AddInParameter(command, "associatedContentId", DbType.Int32, associatedContentId);
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);

                }
                // Returning inside the using block still disposes the reader before the collection
                // reaches the caller.
                return contentToContentCollection;
            }

        }

        /// <summary>
        /// contentIds is one string handed to the procedure as is. Its format must match what the
        /// procedure parses, because no splitting or checking happens in this method.
        /// </summary>
        public ContentToContentCollection GetContentToContentByAssociatedContentTypeIdContentId(int associatedContentTypeId, int contentTypeId, string contentIds, int siteId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminArticle_GetContentToContentByContentTypeIdContentIdList");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, contentTypeId);
            database.AddInParameter(command, "contentIds", DbType.String, contentIds);
            database.AddInParameter(command, "associatedContentTypeId", DbType.Int32, associatedContentTypeId);
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);
                }

            }
            return contentToContentCollection;
        }

        /// <summary>
        /// Deletes the links for one content item within a site. The type and the id are sent
        /// together to pick the item, since the entity keeps a separate type beside each numeric
        /// id.
        /// </summary>
        public void DeleteContentToContent(int siteId, ContentType contentType, int contentId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteContentToContentByContentTypeContentIdSiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int?)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.ExecuteNonQuery(command);
        }

        //used for association on new article page
        public ContentToContentCollection GetContentToContentCollection(ContentType contentType, int contentId, ContentType associatedContentType, string associatedContentIds, int siteId)
        {
            // Matches one content item against a list of associated ids, sent as a single string,
            // within one site. The string is passed unchanged to the procedure.
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicArticle_GetContentToContentByContentIdAssociatedContentIdsList");
            database.AddInParameter(command, "associatedContentTypeId", DbType.Int32, (int?)associatedContentType);
            database.AddInParameter(command, "associatedContentIds", DbType.String, associatedContentIds);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int?)contentType);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);
                }
            }
            return contentToContentCollection;

        }

        /// <summary>
        /// Takes the same inputs as the four-argument overload minus siteId, and calls a different
        /// procedure. Dropping the siteId argument at a call site therefore switches which
        /// procedure runs.
        /// </summary>
        public ContentToContentCollection GetContentToContentByAssociatedContentTypeIdContentId(int associatedContentTypeId, int contentTypeId, string contentIds)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminArticle_GetCrossSiteContentToContentByContentTypeIdContentIdList");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, contentTypeId);
            database.AddInParameter(command, "contentIds", DbType.String, contentIds);
            database.AddInParameter(command, "associatedContentTypeId", DbType.Int32, associatedContentTypeId);
            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);
                }
            }
            return contentToContentCollection;
        }

        /// <summary>
        /// The SQL text is built by ArticleListQueryBuilder from the parameter, associated type and
        /// optional site, then passed to a procedure that executes it. The rows are per-content
        /// article counts rather than links, so they are mapped by hand instead of through
        /// PopulateEntityFromReader.
        /// </summary>
        public ContentArticleCountCollection GetContentArticleCountCollectionForArticleList(ContentType associatedContentType, Nullable<Int32> siteId, ArticleListQueryParameter parameter)
        {
            var builder = new ArticleListQueryBuilder();
            var query = builder.GetArticleToContentsQuery(parameter, associatedContentType, siteId);
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_executeSql");
            database.AddInParameter(command, "query", DbType.String, query);
            var contentArticleCountCollection = new ContentArticleCountCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentArticleCount = new ContentArticleCount();
                    // The generated query must return columns named count, content_id and
                    // content_name for these reads to find them.
                    contentArticleCount.ArticleCount = reader.GetInt32("count");
                    contentArticleCount.ContentId = reader.GetInt32("content_id");
                    contentArticleCount.ContentName = reader.GetString("content_name");
                    contentArticleCountCollection.Add(contentArticleCount);
                }
            }
            return contentArticleCountCollection;
       }

        /// <summary>
        /// Keeps only the last row read: it returns null when the procedure returns no rows, and
        /// the final entity when it returns several.
        /// </summary>
        public ContentToContent GetDefaultArticleToCategory(int categoryId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetDefaultArticleToCategoryByCategoryId");
            database.AddInParameter(command, "categoryId", DbType.Int32, categoryId);
            ContentToContent contentToContent = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                }
            }
            return contentToContent;
        }

        public ContentToContentCollection GetContentToContentByVendorIds(string vendorIds, int siteId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContent_GetContentToContentByVendorIds");
            // The content type is fixed to Vendor, so vendorIds are matched against the content
            // side of each link. The next method does the same for the associated side.
            database.AddInParameter(command, "contentTypeId", DbType.Int32, ContentType.Vendor);
            database.AddInParameter(command, "vendorIds", DbType.String, vendorIds);
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);
                }
            }
            return contentToContentCollection;
        }

        public ContentToContentCollection GetAssociatedContentToContentByVendorIds(string vendorIds, int siteId)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContent_GetAssociatedContentToContentByVendorIds");
            database.AddInParameter(command, "vendorIds", DbType.String, vendorIds);
            // This mirrors GetContentToContentByVendorIds, with Vendor fixed as the associated
            // content type, so the vendor ids are matched against the associated side.
            database.AddInParameter(command, "associatedContentTypeId", DbType.Int32, ContentType.Vendor);
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);
                }
            }
            return contentToContentCollection;
        }

        /// <summary>
        /// Returns links for one article, with contentCount passed to the procedure as is.
        /// geoLocation must not be null, since all four flags are read from it before the command
        /// runs.
        /// </summary>
        public ContentToContentCollection GetContentToContentAssociatedToProduct(int siteId, int articleId, int contentCount, GeoLocation geoLocation)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("publicPlatform_GetContentToContentByArticleIdGeoLocationList");
            database.AddInParameter(command, "siteId", DbType.String, siteId);
            database.AddInParameter(command, "articleId", DbType.Int32, articleId);
            database.AddInParameter(command, "contentCount", DbType.Int32, contentCount);
            // The four 64-bit country flag values are copied from the GeoLocation unchanged; any
            // meaning they carry is applied by the procedure.
            database.AddInParameter(command, "countryFlag1", DbType.Int64, geoLocation.CountryFlag1);
            database.AddInParameter(command, "countryFlag2", DbType.Int64, geoLocation.CountryFlag2);
            database.AddInParameter(command, "countryFlag3", DbType.Int64, geoLocation.CountryFlag3);
            database.AddInParameter(command, "countryFlag4", DbType.Int64, geoLocation.CountryFlag4);
            ContentToContentCollection contentToContentCollection = new ContentToContentCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ContentToContent contentToContent = new ContentToContent();
                    PopulateEntityFromReader(reader, contentToContent);
                    contentToContentCollection.Add(contentToContent);

                }
                return contentToContentCollection;
            }
        }

        /// <summary>
        /// The link's associated content id is sent as vendorId and its content id as articleId.
        /// The caller must therefore build the entity with the vendor on the associated side and
        /// the article on the content side. batchSize is passed straight through.
        /// </summary>
        public void AssociateVendorAllProductsToArticle(ContentToContent contentToContent, int batchSize)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminContent_AssociateVendorAllProductsToArticle");
            database.AddInParameter(command, "vendorId", DbType.Int32, contentToContent.AssociatedContentId);
            database.AddInParameter(command, "articleId", DbType.Int32, contentToContent.ContentId);
            database.AddInParameter(command, "batchSize", DbType.Int32, batchSize);
            database.AddInParameter(command, "siteId", DbType.Int32, contentToContent.SiteId);
            database.AddInParameter(command, "associatedSiteId", DbType.Int32, contentToContent.AssociatedSiteId);
            database.ExecuteNonQuery(command);
        }

        public void RestoreContentToContent(ContentToContent contentToContent)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_RestoreContentToContent");
            // Reuses the same input mapping as insert and update, then adds two outputs for the
            // procedure to fill. After execution, the generated id and created time are written
            // back onto the entity the caller passed in.
            PopulateParametersFromEntity(database, command, contentToContent);
            database.AddOutParameter(command, "id", System.Data.DbType.Int32, 4);
            database.AddOutParameter(command, "created", System.Data.DbType.DateTime, 2);
            database.ExecuteNonQuery(command);
            // The direct casts expect both outputs to hold values. A DBNull value in either would
            // make the unboxing cast throw.
            contentToContent.Id = (int)database.GetParameterValue(command, "id");
            contentToContent.Created = (DateTime)database.GetParameterValue(command, "created");
            // Modified is set equal to Created, so both dates match after a restore; if the
            // procedure returns a created time T, both properties become T.
            contentToContent.Modified = contentToContent.Created;
        }
    }
}
