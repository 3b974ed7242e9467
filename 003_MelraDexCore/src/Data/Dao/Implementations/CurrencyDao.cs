/*
 * Maps currency rows to Currency entities and back, and runs the currency stored procedures.
 * BaseDao drives the per-entity insert, select, update and delete through the four overridden
 * procedure names and the two populate overrides. Each public method opens the default configured
 * database, calls one named procedure, and maps every result row through PopulateEntityFromReader.
 * The list methods return a new collection per call, which is empty when the procedure yields no
 * rows.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class CurrencyDao : BaseDao<Currency>, ICurrencyDao
	{
		protected override string InsertStoredProcedureName
		{
			get { return "adminPlatform_AddCurrency"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminPlatform_GetCurrencyDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminPlatform_UpdateCurrency"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminPlatform_DeleteCurrency"; }
		}

		/// <summary>
		/// Runs the base mapping first, then reads the three currency columns by name. Every read
		/// method here reuses this mapping, so every procedure that returns currencies must select
		/// these exact column names.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, Currency entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.Description = reader.GetString("description");
			entity.InternationalSymbol = reader.GetString("international_symbol");
			entity.LocalSymbol = reader.GetString("local_Symbol");
		}

		/// <summary>
		/// Adds the currency fields as input parameters after the base ones. Their names must match
		/// the parameters declared by the procedures that receive an entity.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Currency entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "description", DbType.String, entity.Description);
			db.AddInParameter(command, "internationalSymbol", DbType.String, entity.InternationalSymbol);
			db.AddInParameter(command, "localSymbol", DbType.String, entity.LocalSymbol);
		}

		public CurrencyCollection GetCurrencyCollection()
		{
			// CreateDatabase with no name returns the default database from Enterprise Library
			// configuration, so every method here uses that one connection setting.
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetCurrency");

			CurrencyCollection collection = new CurrencyCollection();
			// The using block disposes the reader, which closes it even if mapping a row throws.
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Currency entity = new Currency();

					PopulateEntityFromReader(reader, entity);

					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Uses the same loop as the parameterless overload, but the procedure receives a single
		/// country id and decides which currencies match it.
		/// </summary>
		public CurrencyCollection GetCurrencyCollection(int countryId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetCurrencyByCountryIdList");
			database.AddInParameter(dbCommand, "countryId", DbType.Int32, countryId);

			CurrencyCollection collection = new CurrencyCollection();
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Currency entity = new Currency();

					PopulateEntityFromReader(reader, entity);

					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// currencyIds is passed through unchanged as one string. Its separator and format are
		/// whatever the procedure parses, and nothing is checked here.
		/// </summary>
		public CurrencyCollection GetCurrencyCollection(string currencyIds)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetCurrencyCollectionByIdList");
			database.AddInParameter(dbCommand, "currencyIds", DbType.String, currencyIds);

			var collection = new CurrencyCollection();
			using (var reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					var entity = new Currency();
					PopulateEntityFromReader(reader, entity);

					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Unlike the list methods, this never returns null. If the procedure yields no row, the
		/// caller gets a new, unpopulated Currency. Only the first row is read.
		/// </summary>
		public Currency GetDefaultCurrency()
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminPlatform_GetDefaultCurrency");

			Currency entity = new Currency();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					PopulateEntityFromReader(reader, entity);
				}
			}

			return entity;
		}

		/// <summary>
		/// The enum is sent as its integer value, so renumbering ContentType members changes what
		/// the procedure receives.
		/// </summary>
		public CurrencyCollection GetProductPriceCurrencyByContentTypeContentId(ContentType contentType, int contentId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminProduct_GetProductPriceCurrencyByContentTypeContentId");
			database.AddInParameter(dbCommand, "contentType", DbType.Int32, (int)contentType);
			database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);

			var collection = new CurrencyCollection();

			using (var reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					var entity = new Currency();
					PopulateEntityFromReader(reader, entity);

					collection.Add(entity);
				}
			}

			return collection;
		}

		public CurrencyCollection GetUpdatedCurrencies(int limit)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminCurrency_GetModifiedCurrencies");
			database.AddInParameter(dbCommand, "limit", DbType.Int32, limit);

			var currencyCollection = new CurrencyCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					var entity = new Currency();
					PopulateEntityFromReader(reader, entity);

					currencyCollection.Add(entity);
				}
			}

			return currencyCollection;
		}

		/// <summary>
		/// Sends the id string and the flag in one call and returns nothing; the affected-row count
		/// from ExecuteNonQuery is discarded.
		/// </summary>
		public void UpdateModifiedStatusOfCurrencies(string currencyIds, bool contentModified)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminCurrency_UpdateCurrenciesContentModifiedStatus");
			database.AddInParameter(dbCommand, "currencyIds", DbType.String, currencyIds);
			database.AddInParameter(dbCommand, "contentModified", DbType.Boolean, contentModified);
			database.ExecuteNonQuery(dbCommand);
		}
	}
}
