/*
 * Maps the link between a country and a currency, together with a flag marking the primary one, to
 * CountryToCurrency entities. BaseDao<CountryToCurrency> uses the four procedure names and the
 * Populate pair for insert, select, update and delete. The public lookups run their own procedures
 * and reuse PopulateEntityFromReader for each row. They differ on no match: collections come back
 * empty, the country-and-currency lookup returns a blank entity, and the primary lookup returns
 * null.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class CountryToCurrencyDao : BaseDao<CountryToCurrency>, ICountryToCurrencyDao
    {
        #region IDao properties

        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddCountryToCurrency"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminPlatform_GetCountryToCurrencyDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateCountryToCurrency"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteCountryToCurrency"; }
        }

        /// <summary>
        /// Every procedure used by the lookups below must return country_id, currency_id and
        /// primary, because each row passes through here.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, CountryToCurrency entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.CountryId = reader.GetInt32("country_id");
            entity.CurrencyId = reader.GetInt32("currency_id");
            entity.Primary = reader.GetBoolean("primary");
        }

        /// <summary>
        /// The base parameters are added first, then countryId, currencyId and primary, whose names
        /// must match those the add and update procedures declare.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, CountryToCurrency entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "countryId", DbType.Int32, entity.CountryId);
            db.AddInParameter(command, "currencyId", DbType.String, entity.CurrencyId);
            db.AddInParameter(command, "primary", DbType.String, entity.Primary);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Lists all currency links for one country; an empty collection means the country has
        /// none.
        /// </summary>
        public CountryToCurrencyCollection GetCountryToCurrency(int countryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminPlatform_GetCountryToCurrencyByCountryIdList");

            db.AddInParameter(command, "countryId", DbType.Int32, countryId);
            CountryToCurrencyCollection coll = new CountryToCurrencyCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CountryToCurrency item = new CountryToCurrency();
                    PopulateEntityFromReader(reader, item);
                    coll.Add(item);
                }
            }
            return coll;
        }

        /// <summary>
        /// Unlike the other single lookups, this one creates item before reading. With no matching
        /// row the caller gets a default-valued entity rather than null and has to inspect its
        /// fields to tell.
        /// </summary>
        public CountryToCurrency GetCountryToCurrency(int countryId, int currencyId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminPlatform_GetCountryToCurrencyByCountryIdCurrencyIdDetail");

            db.AddInParameter(command, "countryId", DbType.Int32, countryId);
            db.AddInParameter(command, "currencyId", DbType.Int32, currencyId);

            CountryToCurrency item = new CountryToCurrency();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is mapped; any further rows are ignored.
                if (reader.Read())
                {
                    PopulateEntityFromReader(reader, item);
                }
            }
            return item;
        }

        /// <summary>
        /// Returns null when the primary-currency procedure yields no row for the country;
        /// otherwise only the first row is mapped.
        /// </summary>
        public CountryToCurrency GetPrimaryCountryCurrency(int countryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicPlatform_GetCountryToCurrencyByCountryIdPrimaryDetail");

            db.AddInParameter(command, "countryId", DbType.Int32, countryId);
            CountryToCurrency item = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    item = new CountryToCurrency();
                    PopulateEntityFromReader(reader, item);
                }
            }
            return item;
        }

        /// <summary>
        /// Reverse lookup: maps every country link that uses the given currency, row by row, into a
        /// new collection.
        /// </summary>
        public CountryToCurrencyCollection GetCountryToCurrencyByCurrencyId(int currencyId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminPlatform_GetCountryToCurrencyByCurrencyIdList");

            db.AddInParameter(command, "currencyId", DbType.Int32, currencyId);
            CountryToCurrencyCollection coll = new CountryToCurrencyCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    CountryToCurrency item = new CountryToCurrency();
                    PopulateEntityFromReader(reader, item);
                    coll.Add(item);
                }
            }
            return coll;
        }

        #endregion
    }
}
