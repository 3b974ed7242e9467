/*
 * Persists FixedGuidedBrowse definitions through stored procedures: per-category browse setups
 * with naming rules, prefix and suffix text, segment size and build flags. The procedure-name
 * overrides and the two populate methods plug the entity into BaseDao. The other methods read
 * lists by category, by site, by id list or in full, or delete by category or by site. Every list
 * read maps rows with the same PopulateEntityFromReader, and the class is marked with
 * CachingInterceptor.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class FixedGuidedBrowseDao : BaseDao<FixedGuidedBrowse>, IFixedGuidedBrowseDao
	{
		protected override string InsertStoredProcedureName
		{
			get
			{
				return "adminSearch_AddFixedGuidedBrowse";
			}
		}

		protected override string SelectStoredProcedureName
		{
			get
			{
				return "publicSearch_GetFixedGuidedBrowse";
			}
		}

		protected override string UpdateStoredProcedureName
		{
			get
			{
				return "adminSearch_UpdateFixedGuidedBrowse";
			}
		}

		protected override string DeleteStoredProcedureName
		{
			get
			{
				return "adminSearch_DeleteFixedGuidedBrowse";
			}
		}

		/// <summary>
		/// Parameter names follow the procedures, not the property names. Prefix goes out as
		/// prefixText and Suffix as suffixText, matching the prefix_text and suffix_text columns
		/// read back.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, FixedGuidedBrowse entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "categoryId", DbType.Int32, entity.CategoryId);
			db.AddInParameter(command, "name", DbType.String, entity.Name);
			// segmentSize is the only nullable value in this list; it pairs with GetNullableInt32
			// on the read side.
			db.AddInParameter(command, "segmentSize", DbType.Int32, entity.SegmentSize);
			db.AddInParameter(command, "namingRule", DbType.String, entity.NamingRule);
			db.AddInParameter(command, "prefixText", DbType.String, entity.Prefix);
			db.AddInParameter(command, "suffixText", DbType.String, entity.Suffix);
			db.AddInParameter(command, "buildOptionList", DbType.Boolean, entity.BuildOptionList);
			db.AddInParameter(command, "isDynamic", DbType.Boolean, entity.IsDynamic);
			db.AddInParameter(command, "isClean", DbType.Boolean, entity.IsClean);
			db.AddInParameter(command, "includeInSitemap", DbType.Boolean, entity.IncludeInSitemap);
			db.AddInParameter(command, "prebuilt", DbType.Boolean, entity.Prebuilt);
			db.AddInParameter(command, "secondaryNamingRule", DbType.String, entity.SecondaryNamingRule);
			db.AddInParameter(command, "excludePrimaryOptions", DbType.Boolean, entity.ExcludePrimaryOptions);
		}
		protected override void PopulateEntityFromReader(NullableDataReader reader, FixedGuidedBrowse entity)
		{
			// Base columns are mapped first, then the entity's own. Each column is read by name,
			// so the order of these lines does not matter.
			base.PopulateEntityFromReader(reader, entity);
			entity.CategoryId = reader.GetInt32("category_id");
			entity.Name = reader.GetString("name");
			// segment_size may be null in the database and stays null on the entity, unlike the
			// boolean flags, which are read as plain values.
			entity.SegmentSize = reader.GetNullableInt32("segment_size");
			entity.NamingRule = reader.GetString("naming_rule");
			entity.Prefix = reader.GetString("prefix_text");
			entity.Suffix = reader.GetString("suffix_text");
			entity.BuildOptionList = reader.GetBoolean("build_option_list");
			entity.IsDynamic = reader.GetBoolean("is_dynamic");
			entity.IsClean = reader.GetBoolean("is_clean");
			entity.IncludeInSitemap = reader.GetBoolean("include_in_sitemap");
			entity.Prebuilt = reader.GetBoolean("prebuilt");
			entity.SecondaryNamingRule = reader.GetString("secondary_naming_rule");
			entity.ExcludePrimaryOptions = reader.GetBoolean("exclude_primary_options");

		}

		/// <summary>
		/// Gets the fixed guided browses by category id.
		/// </summary>
		/// <param name="categoryId">The category id.</param>
		/// <returns></returns>
		public FixedGuidedBrowseCollection GetFixedGuidedBrowsesByCategoryId(int categoryId)
		{
			// Each call builds a fresh Database from the default configuration.
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("publicSearch_GetFixedGuidedBrowsesByCategoryIdList");
			db.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);
			FixedGuidedBrowseCollection collection = new FixedGuidedBrowseCollection();
			// The reader is wrapped so the nullable getters used by the mapping are available. An
			// empty result yields an empty collection.
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					FixedGuidedBrowse entity = new FixedGuidedBrowse();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}
			return collection;
		}

		/// <summary>
		/// Deletes the fixed guided browses by category id.
		/// </summary>
		/// <param name="categoryId">The category id.</param>
		public void DeleteFixedGuidedBrowsesByCategoryId(int categoryId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			// One procedure call deletes by category. No rows are loaded first, and the affected
			// count is not returned.
			DbCommand dbCommand = db.GetStoredProcCommand("adminSearch_DeleteFixedGuidedBrowsesByCategoryId");
			db.AddInParameter(dbCommand, "categoryId", DbType.Int32, categoryId);
			db.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Deletes the fixed guided browses.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteFixedGuidedBrowsesBySiteId(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			// This is a site-wide delete in a single call, behaving the same way as the category
			// delete.
			DbCommand dbCommand = db.GetStoredProcCommand("adminSearch_DeleteFixedGuidedBrowsesBySiteIdList");
			db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			db.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Gets the fixed guided browses by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <returns></returns>
		public FixedGuidedBrowseCollection GetFixedGuidedBrowsesBySiteId(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("publicSearch_GetFixedGuidedBrowsesBySiteIdList");
			// This is the same read loop as the category lookup, with the procedure filtering by
			// site.
			db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			FixedGuidedBrowseCollection collection = new FixedGuidedBrowseCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					FixedGuidedBrowse entity = new FixedGuidedBrowse();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}
			return collection;
		}

		/// <summary>
		/// Gets the fixed guided browses.
		/// </summary>
		/// <returns></returns>
		public FixedGuidedBrowseCollection GetAllFixedGuidedBrowses()
		{
			Database db = DatabaseFactory.CreateDatabase();
			// There are no parameters; the procedure's full result set is mapped row by row.
			DbCommand dbCommand = db.GetStoredProcCommand("publicSearch_GetAllFixedGuidedBrowses");
			FixedGuidedBrowseCollection collection = new FixedGuidedBrowseCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					FixedGuidedBrowse entity = new FixedGuidedBrowse();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}
			return collection;
		}

		/// <summary>
		/// Gets the fixed guided browse collection.
		/// </summary>
		/// <param name="fixedGuidedBrowseIds">The fixed guided browse ids.</param>
		/// <returns></returns>
		public FixedGuidedBrowseCollection GetFixedGuidedBrowseCollection(string fixedGuidedBrowseIds)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("publicSearch_GetFixedGuidedBrowses");
			// The ids travel as one string parameter, so the caller must already have joined them
			// in the form publicSearch_GetFixedGuidedBrowses expects.
			db.AddInParameter(dbCommand, "@ids", DbType.String, fixedGuidedBrowseIds);
			FixedGuidedBrowseCollection collection = new FixedGuidedBrowseCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				// Rows are added in the order the procedure returns them, which is not necessarily
				// the order of the ids passed in.
				while (reader.Read())
				{
					FixedGuidedBrowse entity = new FixedGuidedBrowse();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}
			return collection;
		}
	}
}
