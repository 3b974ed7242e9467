using System.Data;
using System.Data.Common;
using NullableDataReader = MelraDex.Core.Data.NullableDataReader;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Data access object implementations for State entity
	/// </summary>
	public sealed class StateDao : BaseDao<State>, IStateDao
	{
		#region SELECT Stored Procedures

		/// <summary>
		/// Gets Insert stored procedure name.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			// The four names below are used by the base class for the generic add, detail, update
			// and delete operations on states.
			get { return "adminState_AddState"; }
		}

		/// <summary>
		/// Gets Select stored procedure name.
		/// </summary>
		protected override string SelectStoredProcedureName
		{
			get { return "publicPlatform_GetStateDetail"; }
		}

		/// <summary>
		/// Gets Update stored procedure name.
		/// </summary>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdateState"; }
		}

		/// <summary>
		/// Gets Delete stored procedure name.
		/// </summary>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminState_DeleteState"; }
		}

		#endregion

		#region Populate Methods

		/// <summary>
		/// Populates the entity from its persistence store.
		/// </summary>
		/// <param name="reader">An NullableDataReader instance.</param>
		/// <param name="entity">A State instance to populate from.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, State entity)
		{
			// The base fields are populated first. The column names must match those returned by
			// both list procedures and the detail procedure.
			base.PopulateEntityFromReader(reader, entity);
			entity.Name = reader.GetString("state_name");
			entity.CountryId = reader.GetInt32("country_id");
			// Flag1 is read as a 64-bit value and written back as Int64, so the column and the
			// procedure parameter must stay bigint-sized.
			entity.Flag1 = reader.GetInt64("flag1");
			entity.IsoCode = reader.GetString("iso_code");
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, State entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "stateName", DbType.String, entity.Name);
			// CountryId is read as Int32 but sent here as DbType.String, so the provider converts
			// it to text before the call.
			db.AddInParameter(command, "countryId", DbType.String, entity.CountryId);
			db.AddInParameter(command, "isoCode", DbType.String, entity.IsoCode);
			db.AddInParameter(command, "flag1", DbType.Int64, entity.Flag1);
		}

		#endregion

		#region Select

		/// <summary>
		/// Fetches a list of all States from the database
		/// </summary>
		/// <returns>A collection of State</returns>
		public StateCollection GetStateCollection()
		{
			// No filter is applied, so this returns every state the procedure lists, across all
			// countries.
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("publicPlatform_GetStateList");
			var collection = new StateCollection();
			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new State();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Gets a collection of States by Country Id.
		/// </summary>
		/// <param name="countryId">Country Id</param>
		/// <returns>A collection of State</returns>
		public StateCollection GetStateCollectionByCountryId(int countryId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("publicPlatform_GetStatesByCountry");
			// A country with no states gives an empty collection, not null.
			db.AddInParameter(command, "countryId", DbType.Int32, countryId);
			var collection = new StateCollection();
			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new State();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		#endregion
	}
}
