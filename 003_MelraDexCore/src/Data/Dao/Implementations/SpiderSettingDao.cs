/*
 * Stores name-and-value settings attached to an IP group. BaseDao<SpiderSetting> handles
 * single-row insert, select, update and delete through the procedure names and Populate methods
 * here. The public methods work on a whole group at once: one loads all its settings and the other
 * removes them. Each opens the default Database and runs one stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class SpiderSettingDao : BaseDao<SpiderSetting>, ISpiderSettingDao
    {

        #region BaseDao properties

        protected override string InsertStoredProcedureName
        {
            get { return "adminSpider_AddSpiderSetting"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminSpider_GetSpiderSettingDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminSpider_UpdateSpiderSetting"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminSpider_DeleteSpiderSetting"; }
        }

        /// <summary>
        /// Adds the group id, name and value after the base parameters; these names must match the
        /// parameters that the add and update procedures declare.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SpiderSetting entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "ipGorupId", DbType.Int32, entity.IpGroupId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "value", DbType.String, entity.Value);
        }

        /// <summary>
        /// The group id comes from the spider_ip_group_id column, so every procedure whose rows
        /// pass through here must return it along with name and value.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, MelraDex.Core.Data.Entities.SpiderSetting entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.IpGroupId = reader.GetInt32("spider_ip_group_id");
            entity.Name = reader.GetString("name");
            entity.Value = reader.GetString("value");
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns all settings for one IP group, mapped row by row; a group with no settings
        /// yields an empty collection.
        /// </summary>
        public SpiderSettingCollection GetSpiderSettingByGroupId(int ipGroupId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpider_GetSpiderSettingByIpGroupIdList");

            db.AddInParameter(command, "ipGroupId", DbType.Int32, ipGroupId);
            SpiderSettingCollection coll = new SpiderSettingCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SpiderSetting item = new SpiderSetting();
                    PopulateEntityFromReader(reader, item);
                    coll.Add(item);
                }
            }
            return coll;
        }

        /// <summary>
        /// Removes every setting of the group in one non-query and returns no count, so callers
        /// cannot tell from here whether any rows matched.
        /// </summary>
        public void DeleteSpiderSettingBySpiderIpGroupId(int spiderIpGroupId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpider_DeleteSpiderSettingBySpiderIpGroupId");

            db.AddInParameter(command, "ipGroupId", DbType.Int32, spiderIpGroupId);
            db.ExecuteNonQuery(command);
        }

        #endregion
    }


}
