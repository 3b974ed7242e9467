/*
 * Stores name/value settings attached to a content-to-content link through stored procedures.
 * Besides CRUD, it looks a setting up by link id and setting name, and bulk-deletes by site or by
 * link. Save is overridden so that, before the setting is written, any product at either end of
 * the link is flagged as content-modified through IProductDao. The class is marked with
 * CachingInterceptor, and each method opens its own Database from DatabaseFactory.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Settings;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class ContentToContentSettingDao : BaseDao<ContentToContentSetting>, IContentToContentSettingDao
	{
		protected override string DeleteStoredProcedureName
		{
			get
			{
				return "adminPlatform_DeleteContentToContentSetting";
			}
		}

		protected override string InsertStoredProcedureName
		{
			get
			{
				return "adminPlatform_AddContentToContentSetting";
			}
		}

		protected override string SelectStoredProcedureName
		{
			get
			{
				return "publicPlatform_GetContentToContentSettingDetail";
			}
		}

		protected override string UpdateStoredProcedureName
		{
			get
			{
				return "adminPlatform_UpdateContentToContentSetting";
			}
		}

		#region Populate Methods

		protected override void PopulateEntityFromReader(NullableDataReader reader, ContentToContentSetting entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			// content_to_content_id ties the setting back to its ContentToContent link, which Save
			// uses to find the products affected.
			entity.ContentToContentId = reader.GetInt32("content_to_content_id");
			entity.SettingName = reader.GetString("setting_name");
			entity.SettingValue = reader.GetString("setting_value");
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentToContentSetting entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "contentToContentId", DbType.Int32, entity.ContentToContentId);
			db.AddInParameter(command, "settingName", DbType.String, entity.SettingName);
			db.AddInParameter(command, "settingValue", DbType.String, entity.SettingValue);
		}
		#endregion

		public override void Save(ContentToContentSetting entity)
		{
			// A new DaoFactory is built on each call to reach the link and product DAOs.
			DaoFactory daoFactory = new DaoFactory();

			ContentToContent contentToContent = daoFactory.CreateDao<IContentToContentDao>().GetById(entity.ContentToContentId);

			// If the link id matches no row, no product is flagged, but the setting is still saved
			// below.
			if(contentToContent != null)
			{
				// Both ends are checked independently, so a product-to-product link flags both
				// products. For example, ContentId 5 and AssociatedContentId 9 give two calls,
				// with "5" and "9".
				if (contentToContent.ContentType == ContentType.Product)
				{
					daoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedStatus(contentToContent.ContentId.ToString(), true);
				}

				if (contentToContent.AssociatedContentType == ContentType.Product)
				{
					daoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedStatus(contentToContent.AssociatedContentId.ToString(), true);
				}
			}


			// Saving runs after the flagging, so an exception from a product update stops the
			// setting from being written.
			base.Save(entity);
		}

		public ContentToContentSetting GetContentToContentSetting(int contentToContentId, string settingName)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetContentToContentSettingByContentToContentIdSettingName");
			db.AddInParameter(dbCommand, "contentToContentId", DbType.Int32, contentToContentId);
			db.AddInParameter(dbCommand, "settingName", DbType.String, settingName);
			// Only the first matching row is used, and null is returned when none exists.
			ContentToContentSetting result = null;
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					result = new ContentToContentSetting();
					PopulateEntityFromReader(reader, result);
				}
			}
			
			return result;
		}

		public void DeleteContentToContentSettings(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("adminPlatform_DeleteContentToContentSettingBySiteIdList");
			// Deletes by site in one procedure call; the row count from ExecuteNonQuery is
			// discarded.
			db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			db.ExecuteNonQuery(dbCommand);
		}

		public void DeleteContentToContentSettingsByContentToContentId(int contentToContentId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("adminPlatform_DeleteContentToContentSettingsByContentToContentIdList");
			// This is the same one-call delete, keyed by link id instead of site.
			db.AddInParameter(dbCommand, "contentToContentId", DbType.Int32, contentToContentId);
			db.ExecuteNonQuery(dbCommand);
		}

	}
}
