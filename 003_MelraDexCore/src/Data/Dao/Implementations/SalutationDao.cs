/*
 * Gives read-only access to salutations. Only the select procedure name is real; the insert,
 * update and delete names throw NotSupportedException. Two query methods list every salutation or
 * find one by its text, both reusing PopulateEntityFromReader. Each call creates its own Database
 * and disposes its reader.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using System;
using System.Data.Common;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class SalutationDao : BaseDao<Salutation>, ISalutationDao
    {
        /// <summary>
        /// Reading this name, or the update or delete name, throws NotSupportedException, so any
        /// base operation that needs them fails for salutations. No PopulateParametersFromEntity
        /// override exists either.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { throw new NotSupportedException(); }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetSalutationDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { throw new NotSupportedException(); }
        }

        protected override string DeleteStoredProcedureName
        {
            get { throw new NotSupportedException(); }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, Salutation entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            // The text comes from the salutation column. SortOrder is nullable, so a salutation
            // can have no sort position.
            entity.Text = reader.GetString("salutation");
            entity.SortOrder = reader.GetNullableInt32("sort_order");
        }

        public SalutationCollection GetSalutations()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicPlatform_GetSalutationList");

            // With no rows, an empty collection is returned rather than null.
            SalutationCollection salutations = new SalutationCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Salutation salutation = new Salutation();
                    PopulateEntityFromReader(reader, salutation);
                    salutations.Add(salutation);
                }
            }

            return salutations;
        }


        public Salutation GetSalutationBySalutationText(string salutaionText)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicPlatform_GetSalutaionBySalutaionText");
            db.AddInParameter(command, "salutaionText", DbType.String, salutaionText);
            
            // Created before the query, so the result is never null: with no matching row, it is a
            // new, unpopulated Salutation.
            Salutation salutation = new Salutation();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Every row is mapped onto the same instance, so when several rows match, the last
                // row's values win.
                while (reader.Read())
                {
                    PopulateEntityFromReader(reader, salutation);
                }
            }
            return salutation;
        }
    }



}
