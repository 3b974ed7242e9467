/*
 * Maps bulk email type field rows between the database and BulkEmailTypeField entities through
 * stored procedures. The four overridden procedure names and the two populate methods give the
 * BaseDao<BulkEmailTypeField> base its single-row procedures and column mapping. The public
 * methods run their own procedures instead. Every read opens a database from DatabaseFactory,
 * binds its integer keys and passes each reader row through PopulateEntityFromReader, so a column
 * change there reaches all lookups at once. The parameter names written and the column names read
 * must stay in step with the stored procedures.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;


namespace MelraDex.Core.Data.Dao.Implementations
{
        public sealed class BulkEmailTypeFieldDao : BaseDao<BulkEmailTypeField>, IBulkEmailTypeFieldDao
        {
                /// <summary>
                /// Procedure names that the BaseDao single-row paths use; each must match a
                /// procedure in the database exactly.
                /// </summary>
                protected override string InsertStoredProcedureName
                {
                        get { return "adminBulkEmail_AddBulkEmailTypeField"; }
                }

                protected override string SelectStoredProcedureName
                {
                        get { return "adminBulkEmail_GetBulkEmailTypeFieldDetail"; }
                }

                protected override string UpdateStoredProcedureName
                {
                        get { return "adminBulkEmail_UpdateBulkEmailTypeField"; }
                }

                protected override string DeleteStoredProcedureName
                {
                        get { return "adminBulkEmail_DeleteBulkEmailTypeField"; }
                }

                /// <summary>
                /// The base parameters are added first, then the three link values. The names
                /// bulkEmailTypeId, fieldId and campaignTypeRelated must match the stored procedure
                /// parameters exactly.
                /// </summary>
                protected override void PopulateParametersFromEntity(Database db, DbCommand command, BulkEmailTypeField entity)
                {
                        base.PopulateParametersFromEntity(db, command, entity);
                        db.AddInParameter(command, "bulkEmailTypeId", DbType.Int32, entity.BulkEmailTypeId);
                        db.AddInParameter(command, "fieldId", DbType.Int32, entity.FieldId);
                        db.AddInParameter(command, "campaignTypeRelated", DbType.Boolean, entity.CampaignTypeRelated);
                }

                /// <summary>
                /// Reads the three link columns by name after the base has filled its own fields.
                /// Every read method in this class reuses this, so each procedure's result set must
                /// contain these columns.
                /// </summary>
                protected override void PopulateEntityFromReader(NullableDataReader reader, BulkEmailTypeField entity)
                {
                        base.PopulateEntityFromReader(reader, entity);
                        entity.BulkEmailTypeId = reader.GetInt32("bulk_email_type_id");
                        entity.FieldId = reader.GetInt32("field_id");
                        entity.CampaignTypeRelated = reader.GetBoolean("campaign_type_related");
                }
                /// <summary>
                /// Returns every field linked to one bulk email type, one entity per row, in the
                /// order the procedure returns them. An id with no links yields an empty
                /// collection, not null.
                /// </summary>
                public BulkEmailTypeFieldCollection GetBulkEmailTypeFields(int bulkEmailTypeId)
                {
                        Database database = DatabaseFactory.CreateDatabase();
                        DbCommand dbCommand = database.GetStoredProcCommand("adminBulkEmail_GetBulkEmailTypeFieldByBulkEmailTypeIdList");

                        database.AddInParameter(dbCommand, "bulkEmailTypeId", DbType.Int32, bulkEmailTypeId);

                        BulkEmailTypeFieldCollection entityCollection = new BulkEmailTypeFieldCollection();
                        // The using block disposes the reader wrapper even when populating a row
                        // throws.
                        using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
                        {
                                while (dataReader.Read())
                                {
                                        BulkEmailTypeField entity = new BulkEmailTypeField();
                                        PopulateEntityFromReader(dataReader, entity);
                                        entityCollection.Add(entity);
                                }
                        }
                        return entityCollection;
                }


                /// <summary>
                /// Looks up the link for one type and field pair and returns null when the
                /// procedure returns no row.
                /// </summary>
                public BulkEmailTypeField GetBulkEmailTypeField(int bulkEmailTypeId, int fieldId)
                {
                        Database database = DatabaseFactory.CreateDatabase();
                        DbCommand dbCommand = database.GetStoredProcCommand("adminBulkEmail_GetBulkEmailTypeFieldByBulkEmailTypeIdFieldIdDetail");

                        database.AddInParameter(dbCommand, "bulkEmailTypeId", DbType.Int32, bulkEmailTypeId);
                        database.AddInParameter(dbCommand, "fieldId", DbType.Int32, fieldId);

                        BulkEmailTypeField entity = null;
                        using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
                        {
                                // Each row replaces the previous entity, so if several rows came
                                // back the last one is returned.
                                while (dataReader.Read())
                                {
                                        entity = new BulkEmailTypeField();
                                        PopulateEntityFromReader(dataReader, entity);
                                }
                        }
                        return entity;
                }

                /// <summary>
                /// Uses the same row mapping as GetBulkEmailTypeFields but filters by site. An
                /// empty collection means the site has no linked fields.
                /// </summary>
                public BulkEmailTypeFieldCollection GetBulkEmailTypeFieldsForTheSite(int siteId)
                {
                        Database database = DatabaseFactory.CreateDatabase();
                        DbCommand dbCommand = database.GetStoredProcCommand("publicBulkEmail_GetBulkEmailTypeFieldBySiteIdList");

                        database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

                        BulkEmailTypeFieldCollection entityCollection = new BulkEmailTypeFieldCollection();

                        using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
                        {
                                while (dataReader.Read())
                                {
                                        BulkEmailTypeField entity = new BulkEmailTypeField();
                                        PopulateEntityFromReader(dataReader, entity);
                                        entityCollection.Add(entity);
                                }
                        }
                        return entityCollection;
                }

                /// <summary>
                /// Removes the type-field links for a whole site in one call and returns nothing,
                /// so the caller cannot learn how many rows were affected.
                /// </summary>
                public void DeleteBulkEmailTypeFieldBySiteId(int siteId)
                {
                        Database database = DatabaseFactory.CreateDatabase();
                        DbCommand dbCommand = database.GetStoredProcCommand("adminBulkEmail_DeleteBulkEmailTypeFieldBySiteIdList");

                        database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

                        database.ExecuteNonQuery(dbCommand);
                }

        }
}
