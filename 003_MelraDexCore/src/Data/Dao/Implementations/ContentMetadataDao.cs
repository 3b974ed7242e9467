/*
 * Maps ContentMetadata (keywords, title, description, noindex and referrer policy for a site's
 * content item) to stored procedures on top of BaseDao<ContentMetadata>, and is marked for
 * interception with CachingInterceptor. PopulateEntityFromReader is the one row mapper: the
 * single-item lookup, the paged metadata list and the paged report all pass rows through it, and
 * the report then adds its own columns. The two paged queries also read a recordCount output
 * parameter after the reader is disposed and store it as the collection's TotalCount. Callers thus
 * get one page of rows plus the full match count.
 */
using System;
using System.Text;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;

using Microsoft.Practices.EnterpriseLibrary.Data;

using System.Data;
using System.Data.Common;
using System.Globalization;
using MelraDex.Core.Caching;
using MelraDex.Core.Interception;
using MelraDex.Core.Data.Entities.Reporting;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public class ContentMetadataDao : BaseDao<ContentMetadata>, IContentMetadataDao
	{
		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddContentMetadata"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminPlatform_GetContentMetadata"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdateContentMetadata"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeleteContentMetadata"; }
		}
        
		/// <summary>
		/// NoIndex is read as a string, not a boolean. referrer_policy_id is cast to
		/// MetaReferrerPolicyType unchecked, so an id of 4 with no member loads as
		/// (MetaReferrerPolicyType)4.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ContentMetadata entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.SiteId = reader.GetInt32("site_id");
			entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
			entity.ContentId = reader.GetInt32("content_id");
			entity.Keywords = reader.GetString("keywords");
			entity.Title = reader.GetString("title_tag");
			entity.Description = reader.GetString("description");
			entity.NoIndex = reader.GetString("noindex");
			entity.ReferrerType = (MetaReferrerPolicyType)reader.GetInt32("referrer_policy_id");
		}

		/// <summary>
		/// Convert.ToInt32 on an enum yields its underlying value, the same number a plain (int)
		/// cast gives. The culture argument makes no difference for an integral value.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentMetadata entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "contentTypeId", DbType.Int32, Convert.ToInt32(entity.ContentType, CultureInfo.InvariantCulture));
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
			db.AddInParameter(command, "keywords", DbType.String, entity.Keywords);
			db.AddInParameter(command, "titleTag", DbType.String, entity.Title);
			db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "noindex", DbType.String, entity.NoIndex);
			db.AddInParameter(command, "referrerPolicyTypeId", DbType.Int32, Convert.ToInt32(entity.ReferrerType, CultureInfo.InvariantCulture));
		}
        
        #region Custom Methods

        /// <summary>
        /// Removes metadata for a whole site; the affected-row count from ExecuteNonQuery is
        /// discarded.
        /// </summary>
        public void DeleteContentMetadata(Int32 siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminPlatform_DeleteContentMetadataBySiteIdList");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }
        
        /// <summary>
        /// Takes raw int ids rather than ContentType. Returns null when no row matches, and maps
        /// only the first row if the procedure returns several.
        /// </summary>
        public ContentMetadata GetContentMetadata(int contentTypeId, int contentId)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("publicPlatform_GetContentMetadataByContentTypeIdcontentId");
            database.AddInParameter(command, "contentTypeId", DbType.Int32, contentTypeId);
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);

            ContentMetadata contentMetadata = null;
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    contentMetadata = new ContentMetadata();
                    PopulateEntityFromReader(reader, contentMetadata);
                }
            }

            return contentMetadata;
        }

        /// <summary>
        /// Both filters are nullable and passed through as is. recordCount is declared as an output
        /// parameter of size 0, which is enough for a fixed-size Int32.
        /// </summary>
        public ContentMetadataCollection GetContentMetadataCollection(
            Int32? siteId, Int32? contentTypeId, Int32 pageStart, Int32 pageEnd)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminPlatform_GetContentMetadataBySiteIdContentTypeId");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, contentTypeId);
            database.AddInParameter(command, "pageStart", DbType.Int32, pageStart);
            database.AddInParameter(command, "pageEnd", DbType.Int32, pageEnd);
            database.AddOutParameter(command, "recordCount", DbType.Int32, 0);

            var collection = new ContentMetadataCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new ContentMetadata();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // Read only after the using block has disposed the reader, since ADO.NET output
            // parameters are generally not filled until the reader is closed. The collection holds
            // only this page's rows while TotalCount is the procedure's full total, so a page of
            // 10 rows can carry TotalCount 57.
            collection.TotalCount = Convert.ToInt32(database.GetParameterValue(command, "recordCount"),
                CultureInfo.InvariantCulture);

            return collection;
        }
		
		/// <summary>
		/// Same paging and recordCount handling as GetContentMetadataCollection, but rows become
		/// ContentMetadataRecord, which PopulateEntityFromReader accepts as a ContentMetadata. Each
		/// row must therefore carry the base metadata columns plus the four report columns read
		/// after it.
		/// </summary>
		public ContentMetadataRecordCollection GetContentMetadataInformation(Int32? siteId,
            Int32? contentTypeId, Int32 pageStart, Int32 pageEnd)
        {
            var database = DatabaseFactory.CreateDatabase();
            var command = database.GetStoredProcCommand("adminPlatform_GetContentMetadataInformation");

            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "contentTypeId", DbType.Int32, contentTypeId);
            database.AddInParameter(command, "pageStart", DbType.Int32, pageStart);
            database.AddInParameter(command, "pageEnd", DbType.Int32, pageEnd);
            database.AddOutParameter(command, "recordCount", DbType.Int32, 0);

            var collection = new ContentMetadataRecordCollection();
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new ContentMetadataRecord();
                    PopulateEntityFromReader(reader, entity);
                    entity.ContentName = reader.GetString("content_name");
                    entity.SiteName = reader.GetString("site_name");
                    entity.ContentCreated = reader.GetDateTime("content_created");
                    entity.ContentModified = reader.GetDateTime("content_modified");
                    collection.Add(entity);
                }
            }

            collection.TotalCount = Convert.ToInt32(database.GetParameterValue(command, "recordCount"),
                                                    CultureInfo.InvariantCulture);

            return collection;
        }
        
        #endregion

    }
}
