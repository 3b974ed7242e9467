/*
 * Reads and writes FixedUrl records by calling stored procedures through Enterprise Library's
 * default Database; each record ties a URL string to a site, a page and a content item of a given
 * ContentType. Generic insert, update, delete and single select belong to BaseDao<FixedUrl>, which
 * this class configures with four procedure names and two mapping hooks. Every other method builds
 * its own command, binds inputs, executes it, and maps each result row through the same
 * PopulateEntityFromReader override. No state is kept between calls, because each method creates
 * its own Database and command, so the methods can be called in any order. Lookups return one
 * entity or null, paged and list queries return a FixedUrlCollection, and the batch lookups return
 * a dictionary keyed by ContentId.
 */
namespace MelraDex.Core.Data.Dao.Implementations
{
   using System;
   using System.Collections.Generic;
   using System.Text;
   using System.Data;
   using System.Data.Common;
   using Microsoft.Practices.EnterpriseLibrary.Data;

   using MelraDex.Core.Interception;
   using MelraDex.Core.Data.Dao.Interfaces;
   using MelraDex.Core.Data.Entities;
   using Collections;
   using MelraDex.Core.Caching;

   /// <summary>
   /// The class carries an Interceptor attribute naming CachingInterceptor, but whether and how
   /// calls are intercepted is decided outside this class, which itself holds no cache or fields of
   /// any kind.
   /// </summary>
   [Interceptor(typeof(CachingInterceptor))]
   public sealed class FixedUrlDao : BaseDao<FixedUrl>, IFixedUrlDao
   {
      /// <summary>
      /// These four overrides only return procedure names and nothing in this class reads them, so
      /// they exist for BaseDao&lt;FixedUrl&gt;'s own insert, update, delete and select paths;
      /// renaming a procedure in the database means changing the string here.
      /// </summary>
      protected override string InsertStoredProcedureName
      {
         get { return "adminPlatform_AddFixedUrl"; }
      }

      protected override string UpdateStoredProcedureName
      {
         get { return "adminPlatform_UpdateFixedUrl"; }
      }

      protected override string DeleteStoredProcedureName
      {
         get { return "adminPlatform_DeleteFixedUrl"; }
      }

      /// <summary>
      /// The single-row select used by the base class carries the publicPlatform_ prefix, while the
      /// three write procedures above use adminPlatform_.
      /// </summary>
      protected override string SelectStoredProcedureName
      {
         get { return "publicPlatform_GetFixedUrlDetail"; }
      }

      /// <summary>
      /// Shared row mapper for every read in this class: each reading method creates a fresh
      /// FixedUrl and passes it here with the reader positioned on the current row, so a change
      /// here affects all of them at once.
      /// </summary>
      protected override void PopulateEntityFromReader(NullableDataReader reader, FixedUrl entity)
      {
         // The base mapping runs first, so if it ever sets any of the properties assigned below,
         // the values read here are the ones that remain.
         base.PopulateEntityFromReader(reader, entity);

         // Every read procedure called in this class feeds its rows through these lines, so a
         // column renamed or dropped in any one of them affects this shared mapping for all
         // callers.
         entity.Url = reader.GetString("fixed_url");
         entity.SiteId = reader.GetInt32("site_id");
         entity.PageId = reader.GetInt32("page_id");
         // The stored integer is cast straight to ContentType with no range check, so an id that
         // has no named enum member still yields a ContentType value holding that number rather
         // than an error.
         entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
         entity.ContentId = reader.GetInt32("content_id");
         entity.QueryString = reader.GetString("query_string");
         entity.IncludeInSitemap = reader.GetBoolean("include_in_sitemap");
      }

      /// <summary>
      /// Write-side mirror of the reader mapping, binding one input parameter per FixedUrl property
      /// onto a command this class does not create itself.
      /// </summary>
      protected override void PopulateParametersFromEntity(Database db, DbCommand command, FixedUrl entity)
      {
         // Base parameters are bound first, so any parameters the base adds come before these on
         // the command.
         base.PopulateParametersFromEntity(db, command, entity);

         // Parameter names such as fixedUrl and siteId have to match the names the procedure
         // declares; the columns read back use snake_case such as fixed_url and site_id, so the
         // two sides are named independently and must be kept in step separately.
         db.AddInParameter(command, "fixedUrl", DbType.String, entity.Url);
         db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
         db.AddInParameter(command, "pageId", DbType.Int32, entity.PageId);
         // Casting to int stores the enum's underlying number, the same number the reader mapping
         // casts back, so a ContentType whose underlying value is 3 is written as 3 and read back
         // as that same member.
         db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType);
         db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
         db.AddInParameter(command, "queryString", DbType.String, entity.QueryString);
         db.AddInParameter(command, "includeInSitemap", DbType.Boolean, entity.IncludeInSitemap);
      }

		/// <summary>
		/// Retrieves fixed url by passing the url
		/// </summary>
		/// <param name="url">virtual url</param>
		/// <returns></returns>
      public FixedUrl GetFixedUrl(string url)
      {
         // CreateDatabase with no argument resolves the default database from configuration on
         // every call; nothing is cached or shared between the methods of this class.
         Database database = DatabaseFactory.CreateDatabase();
         // The lookup is by URL text alone; any matching rules, such as case or site, are left to
         // the procedure.
         DbCommand command = database.GetStoredProcCommand("publicPlatform_GetFixedUrlByUrlDetail");

         database.AddInParameter(command, "fixedUrl", DbType.String, url);

         // Stays null when the procedure returns no row, so callers get null rather than an empty
         // entity for an unknown URL and must check for it.
         FixedUrl fixedUrl = null;

         // The using block disposes the reader wrapper even if mapping throws partway through a
         // row.
         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            // A new entity is made for each row and only the last survives, so if the procedure
            // returned rows A then B the caller receives B; with exactly one row this is simply
            // that row.
            while (reader.Read())
            {
               fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
            }
         }

         return fixedUrl;
      }

		/// <summary>
		/// Retrieves fixed url by passing the content type and id
		/// </summary>
		/// <param name="contentType"></param>
		/// <param name="contentId"></param>
		/// <returns></returns>
		public FixedUrl GetFixedUrl(ContentType contentType, int contentId)
      {
         // Same single-result pattern as the URL lookup, keyed instead by content type and content
         // id.
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("publicPlatform_GetFixedUrlByContentTypeContentIdDetail");

         // The enum is bound as its underlying int, the same value the mapper reads back from
         // content_type_id.
         database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
         database.AddInParameter(command, "contentId", DbType.Int32, contentId);

         FixedUrl fixedUrl = null;

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
            }
         }

         // Null when no row exists for that content item; with several rows, the last one read is
         // returned.
         return fixedUrl;
      }

		/// <summary>
		/// Deletes fixed url list by passing the site id
		/// </summary>
		/// <param name="siteId"></param>
		public void DeleteFixedUrlListBySiteId(int siteId)
      {
         // Site-wide delete: only the site id is bound, so every row the procedure matches for
         // that site is targeted.
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteFixedUrlBySiteIdList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);

         // The affected-row count returned by ExecuteNonQuery is discarded, so deleting for a site
         // that has no fixed URLs completes silently.
         database.ExecuteNonQuery(command);
      }

		/// <summary>
		/// Deleted fixed url by passing the site id, content type and content id
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="contentType"></param>
		/// <param name="contentId"></param>
		public void DeleteFixedUrlBySiteIdContentTypeContentId(int siteId, ContentType contentType, int contentId)
      {
         // Narrower than the site-wide delete, since the procedure receives site, content type and
         // content id together.
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteFixedUrlBySiteIdContentTypeIdContentId");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
         database.AddInParameter(command, "contentId", DbType.Int32, contentId);

         // As with the other deletes, no result is inspected, so a call that matches no rows is
         // not reported to the caller.
         database.ExecuteNonQuery(command);
      }

		/// <summary>
		/// Change article's fixed url by passing the page id, site id and template id.
		/// </summary>
		/// <param name="pageId"></param>
		/// <param name="siteId"></param>
		/// <param name="templateId"></param>
		public void ChangeArticleFixedUrlByPageIdSiteId(int pageId, int siteId, int templateId)
      {
         // Passes templateId together with pageId and siteId; how the article URLs are rebuilt
         // from these is decided entirely inside the procedure.
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("adminPlatform_ChangeArticleFixedUrlByPageIdSiteId");

         database.AddInParameter(command, "templateId", DbType.Int32, templateId);
         database.AddInParameter(command, "pageId", DbType.Int32, pageId);
         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddOutParameter(command, "modified", DbType.DateTime, 5);

         database.ExecuteNonQuery(command);
      }

		/// <summary>
		/// Gets page fixed urls collection.
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
      public FixedUrlCollection GetPageFixedUrls(int siteId, int startIndex, int endIndex)
      {
         // The paged list methods from here through GetAuthorFixedUrls share one shape and differ
         // only in the procedure name, which selects the kind of content listed.
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetPageFixedUrlBySiteIdPagingList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         // startIndex and endIndex are passed through unchanged; whether they are inclusive, zero-
         // or one-based is defined by the procedure, not here.
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

         // The collection exists before the query runs, so an empty page yields an empty
         // collection, never null.
         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               // Rows are added in the order the procedure returns them, so any sorting is the
               // procedure's.
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Gets category fixed urls collection
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
      public FixedUrlCollection GetCategoryFixedUrls(int siteId, int startIndex, int endIndex)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Category listing for one site, with the same paging parameters and result shape as the
         // page listing.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetCategoryFixedUrlBySiteIdPagingList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Retrieves product fixed urls collection
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
      public FixedUrlCollection GetProductFixedUrls(int siteId, int startIndex, int endIndex)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Product listing for one site, same paging contract as the other paged methods.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetProductFixedUrlBySiteIdPagingList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Retrieves vendor fixed urls collection
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
      public FixedUrlCollection GetVendorFixedUrls(int siteId, int startIndex, int endIndex)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Vendor listing for one site, same paging contract.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetVendorFixedUrlBySiteIdPagingList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Retrieves fixed urls collection by passing the content type and a comma-delimited string of content ids
		/// </summary>
		/// <param name="contentTypeId"></param>
		/// <param name="contentIds"></param>
		/// <returns></returns>
		public FixedUrlCollection GetFixedUrls(ContentType contentTypeId, string contentIds)
      {
         // contentIds travels as one string parameter described as comma-delimited; splitting it
         // is the procedure's job, so an empty or badly formed string is handled there, not here.
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("publicPlatform_GetFixedUrlByContentTypeContentIdsList");

         database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentTypeId);
         database.AddInParameter(command, "contentIds", DbType.String, contentIds);

         // Unlike the dictionary methods below, nothing is merged here: two rows with the same
         // ContentId both appear in the collection.
         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Retrieves exhibition fixed urls
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
      public FixedUrlCollection GetExhibitionFixedUrls(int siteId, int startIndex, int endIndex)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Exhibition listing for one site, same paging contract.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetExhibitionFixedUrlBySiteIdPagingList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Retrieves exhibition category fixed urls
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
      public FixedUrlCollection GetExhibitionCategoryFixedUrls(int siteId, int startIndex, int endIndex)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Exhibition category listing for one site, same paging contract.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetExhibitionCategoryFixedUrlBySiteIdPagingList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Gets exhibition vendor fixed urls collection
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
      public FixedUrlCollection GetExhibitionVendorFixedUrls(int siteId, int startIndex, int endIndex)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Exhibition vendor listing for one site, same paging contract.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetExhibitionVendorFixedUrlBySiteIdPagingList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Retrieves article fixed urls
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
      public FixedUrlCollection GetArticleFixedUrls(int siteId, int startIndex, int endIndex)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Article listing for one site, same paging contract.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetArticleFixedUrlBySiteIdPagingList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Retrieves author fixed urls
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
      public FixedUrlCollection GetAuthorFixedUrls(int siteId, int startIndex, int endIndex)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Author listing for one site, same paging contract.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetAuthorFixedUrlBySiteIdPagingList");

         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.Int32, endIndex);

         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);
               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Deletes fixed url by passing content type
		/// </summary>
		/// <param name="contentType"></param>
		/// <param name="contentId"></param>
		public void DeleteFixedUrlByContentTypeContentId(ContentType contentType, int contentId)
      {
         // No siteId is bound here, unlike DeleteFixedUrlBySiteIdContentTypeContentId, so any
         // narrowing by site would have to come from the procedure itself.
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteFixedUrlByContentTypeIdContentId");

         database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);
         database.AddInParameter(command, "contentId", DbType.Int32, contentId);

         database.ExecuteNonQuery(command);
      }

		/// <summary>
		/// Retrieves products with fixed urls
		/// </summary>
		/// <param name="productIds"></param>
		/// <returns></returns>
      public Dictionary<int, FixedUrl> GetFixedUrlsOfProducts(string productIds)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Reuses the procedure behind GetFixedUrls, with the content type fixed to Product
         // instead of taken from the caller; the five methods after this one follow the same
         // pattern for other content types.
         DbCommand command = database.GetStoredProcCommand("publicPlatform_GetFixedUrlByContentTypeContentIdsList");

         database.AddInParameter(command, "contentTypeId", DbType.Int32, ContentType.Product);
         database.AddInParameter(command, "contentIds", DbType.String, productIds);

         // Keyed by ContentId so callers can find a product's URL directly from its id; ids with
         // no fixed URL are simply absent from the dictionary.
         Dictionary<int, FixedUrl> fixedUrlList = new Dictionary<int, FixedUrl>();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);

               // Indexer assignment rather than Add, so a repeated ContentId does not throw: if
               // rows arrive for ids 7, 9, 7, the dictionary holds two entries and key 7 maps to
               // the later row.
               fixedUrlList[fixedUrl.ContentId] = fixedUrl;
            }
         }

         return fixedUrlList;
      }

		/// <summary>
		/// Retrieves vendors with fixed urls
		/// </summary>
		/// <param name="vendorIds"></param>
		/// <returns></returns>
      public Dictionary<int, FixedUrl> GetFixedUrlsOfVendors(string vendorIds)
      {
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("publicPlatform_GetFixedUrlByContentTypeContentIdsList");

         // Vendor variant of the batch lookup; duplicates by ContentId resolve to the last row, as
         // for products.
         database.AddInParameter(command, "contentTypeId", DbType.Int32, ContentType.Vendor);
         database.AddInParameter(command, "contentIds", DbType.String, vendorIds);

         Dictionary<int, FixedUrl> fixedUrlList = new Dictionary<int, FixedUrl>();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);

               fixedUrlList[fixedUrl.ContentId] = fixedUrl;
            }
         }

         return fixedUrlList;
      }

		/// <summary>
		/// Retrieves articles with fixed urls
		/// </summary>
		/// <param name="articleIds"></param>
		/// <returns></returns>
      public Dictionary<int, FixedUrl> GetFixedUrlsOfArticles(string articleIds)
      {
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("publicPlatform_GetFixedUrlByContentTypeContentIdsList");

         // Article variant of the batch lookup, with the same last-row-wins keying.
         database.AddInParameter(command, "contentTypeId", DbType.Int32, ContentType.Article);
         database.AddInParameter(command, "contentIds", DbType.String, articleIds);

         Dictionary<int, FixedUrl> fixedUrlList = new Dictionary<int, FixedUrl>();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);

               fixedUrlList[fixedUrl.ContentId] = fixedUrl;
            }
         }

         return fixedUrlList;
      }

		/// <summary>
		/// Retrieves forums with fixed url
		/// </summary>
		/// <param name="forumIds"></param>
		/// <returns></returns>
      public Dictionary<int, FixedUrl> GetFixedUrlsOfForums(string forumIds)
      {
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("publicPlatform_GetFixedUrlByContentTypeContentIdsList");

         // This method fixes the content type to ContentType.ForumTopic, so the ids passed must be
         // of that kind.
         database.AddInParameter(command, "contentTypeId", DbType.Int32, ContentType.ForumTopic);
         database.AddInParameter(command, "contentIds", DbType.String, forumIds);

         Dictionary<int, FixedUrl> fixedUrlList = new Dictionary<int, FixedUrl>();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);

               // The same last-row-wins rule applies for a repeated ContentId.
               fixedUrlList[fixedUrl.ContentId] = fixedUrl;
            }
         }

         return fixedUrlList;
      }

		/// <summary>
		/// Retrieves threads with fixed urls
		/// </summary>
		/// <param name="forumIds"></param>
		/// <returns></returns>
      public Dictionary<int, FixedUrl> GetFixedUrlsOfForumThreads(string forumIds)
      {
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("publicPlatform_GetFixedUrlByContentTypeContentIdsList");

         // Fixes the content type to ContentType.ForumThread, with the ids taken from the forumIds
         // parameter.
         database.AddInParameter(command, "contentTypeId", DbType.Int32, ContentType.ForumThread);
         database.AddInParameter(command, "contentIds", DbType.String, forumIds);

         Dictionary<int, FixedUrl> fixedUrlList = new Dictionary<int, FixedUrl>();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);

               fixedUrlList[fixedUrl.ContentId] = fixedUrl;
            }
         }

         return fixedUrlList;
      }

		/// <summary>
		/// Retrieves categories with fixed url
		/// </summary>
		/// <param name="categoryIds"></param>
		/// <returns></returns>
      public Dictionary<int, FixedUrl> GetFixedUrlsOfCategories(string categoryIds)
      {
         Database database = DatabaseFactory.CreateDatabase();
         DbCommand command = database.GetStoredProcCommand("publicPlatform_GetFixedUrlByContentTypeContentIdsList");

         // Category variant of the batch lookup, with the same last-row-wins keying.
         database.AddInParameter(command, "contentTypeId", DbType.Int32, ContentType.Category);
         database.AddInParameter(command, "contentIds", DbType.String, categoryIds);

         Dictionary<int, FixedUrl> fixedUrlList = new Dictionary<int, FixedUrl>();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);

               fixedUrlList[fixedUrl.ContentId] = fixedUrl;
            }
         }

         return fixedUrlList;
      }

		/// <summary>
		/// Retrieves fixed urls by passing start index, end index, content type and site id
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="contentType"></param>
		/// <param name="startIndex"></param>
		/// <param name="endIndex"></param>
		/// <returns></returns>
      public FixedUrlCollection GetFixedUrlsByContentTypeSiteIdPagedList(int siteId, ContentType contentType, int startIndex, int endIndex)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // This procedure's content-type parameter is named contentType rather than contentTypeId
         // as in the other calls, and the name here has to match the procedure's.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetFixedUrlsByContentTypeSiteIdPageList");

         database.AddInParameter(command, "contentType", DbType.Int32, (int) contentType);
         database.AddInParameter(command, "siteId", DbType.Int32, siteId);
         database.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
         database.AddInParameter(command, "endIndex", DbType.String, endIndex);

         // Empty result gives an empty collection, and rows keep the procedure's order.
         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while (reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);

               collection.Add(fixedUrl);
            }
         }

         return collection;
      }

		/// <summary>
		/// Retrieves valid fixed urls by passing a comma delimited string of product
		/// identifiers and site identifier.
		/// </summary>
		/// <param name="productIdList"></param>
		/// <param name="siteId"></param>
		/// <returns></returns>
		public FixedUrlCollection GetValidFixedUrlsByProductIdList(string productIdList, int siteId)
      {
         Database database = DatabaseFactory.CreateDatabase();
         // Takes the product ids as one string plus a site id; which URLs count as valid is
         // decided by the procedure.
         DbCommand command = database.GetStoredProcCommand("adminPlatform_GetValidFixedUrlsByProductIdList");

         database.AddInParameter(command, "productIdList", DbType.String, productIdList);
         database.AddInParameter(command, "siteId", DbType.Int32, siteId);

         // Results come back as a collection, not a dictionary, so several rows for the same
         // product are all kept.
         FixedUrlCollection collection = new FixedUrlCollection();

         using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
         {
            while(reader.Read())
            {
               FixedUrl fixedUrl = new FixedUrl();
               this.PopulateEntityFromReader(reader, fixedUrl);

               collection.Add(fixedUrl);
            }
         }

         return collection;
      }
   }
}
