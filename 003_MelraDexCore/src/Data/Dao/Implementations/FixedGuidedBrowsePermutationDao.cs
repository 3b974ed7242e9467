/*
 * Stores FixedGuidedBrowsePermutation rows through stored procedures; each row ties a search
 * option permutation string to a FixedGuidedBrowse by id. BaseDao receives the four procedure
 * names and the two populate methods. The added methods list the permutations of one browse and
 * delete them by browse or by site. The class is marked with CachingInterceptor, holds no fields
 * and opens a Database per call.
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
	public sealed class FixedGuidedBrowsePermutationDao : BaseDao<FixedGuidedBrowsePermutation>, IFixedGuidedBrowsePermutationDao
	{
		protected override string InsertStoredProcedureName
		{
			get
			{
				return "adminSearch_AddFixedGuidedBrowsePermutation";
			}
		}

		protected override string SelectStoredProcedureName
		{
			get
			{
				return "publicSearch_GetFixedGuidedBrowsePermutation";
			}
		}

		protected override string UpdateStoredProcedureName
		{
			get
			{
				return "adminSearch_UpdateFixedGuidedBrowsePermutation";
			}
		}

		protected override string DeleteStoredProcedureName
		{
			get
			{
				return "adminSearch_DeleteFixedGuidedBrowsePermutation";
			}
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, FixedGuidedBrowsePermutation entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			// fixedGuidedBrowseId links the row to its parent browse. The permutation text is
			// passed as a single string.
			db.AddInParameter(command, "fixedGuidedBrowseId", DbType.Int32, entity.FixedGuidedBrowseId);
			db.AddInParameter(command, "searchOptionPermutation", DbType.String, entity.SearchOptionPermutation);
		}

		/// <summary>
		/// Base fields are mapped first, then the two permutation columns by name.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, FixedGuidedBrowsePermutation entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			// The permutation is kept as the raw string from search_option_permutation; no parsing
			// happens here.
			entity.FixedGuidedBrowseId = reader.GetInt32("fixed_guided_Browse_id");
			entity.SearchOptionPermutation = reader.GetString("search_option_permutation");
		}

		/// <summary>
		/// Deletes the fixed guided browse permutation by fixed guided browse id.
		/// </summary>
		/// <param name="fixedGuidedBrowseId">The fixed guided browse id.</param>
		public void DeleteFixedGuidedBrowsePermutationByFixedGuidedBrowseId(int fixedGuidedBrowseId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("adminSearch_DeleteFixedGuidedBrowsePermutationByFixedGuidedBrowseId");
			// Deletes by parent browse in one procedure call, without loading rows first. The
			// affected count is discarded.
			db.AddInParameter(dbCommand, "fixedGuidedBrowseId", DbType.Int32, fixedGuidedBrowseId);
			db.ExecuteNonQuery(dbCommand);
		}

		/// <summary>
		/// Gets the fixed guided browse permutation by fixed guided browse id.
		/// </summary>
		/// <param name="fixedGuidedBrowseId">The fixed guided browse id.</param>
		/// <returns></returns>
		public FixedGuidedBrowsePermutationCollection GetFixedGuidedBrowsePermutationByfixedGuidedBrowseId(int fixedGuidedBrowseId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("publicSearch_GetFixedGuidedBrowsePermutationByfixedGuidedBrowseId");
			// Returns an empty collection, not null, when the browse has no permutations.
			db.AddInParameter(dbCommand, "fixedGuidedBrowseId", DbType.Int32, fixedGuidedBrowseId);
			FixedGuidedBrowsePermutationCollection collection = new FixedGuidedBrowsePermutationCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					// A fresh entity per row keeps the collection's items from sharing state.
					FixedGuidedBrowsePermutation entity = new FixedGuidedBrowsePermutation();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}
			return collection;
		}

		/// <summary>
		/// Deletes the fixed guided browse permutation by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteFixedGuidedBrowsePermutationBySiteId(int siteId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("adminSearch_DeleteFixedGuidedBrowsePermutationBySiteIdList");
			// This is a site-wide delete, using the same one-call pattern as the browse-id delete.
			db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
			db.ExecuteNonQuery(dbCommand);
		}
	}
}
