/*
 * Maps IP group records between stored procedures and RequestIPGroup entities, and reads per-group
 * address counts for listing screens. The procedure-name and populate overrides feed the BaseDao
 * base class, and GetAllIPAddressGroups reuses PopulateEntityFromReader for full group entities.
 * The two count methods instead build IPAddressGroupCount objects straight from the reader. When a
 * row carries no group data, they fill in -1 and "Ungrouped". Each call creates its own Database
 * and disposes its reader in a using block, so nothing is shared between calls.
 */
using System;
using System.Text;

using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class RequestIPGroupDao : BaseDao<RequestIPGroup>, IRequestIPGroupDao
    {
        protected override string DeleteStoredProcedureName
        {
            get { return "adminSpiderManagement_DeleteIpGroup"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminSpiderManagement_AddIpGroup"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminSpiderManagement_UpdateIpGroup"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminSpiderManagement_GetIpGroupDetail"; }
        }

        /// <summary>
        /// Name and description are read by column name after the base columns, so the detail
        /// procedure and the group list procedure must both return these columns.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RequestIPGroup entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.Name = reader.GetString("name");
            entity.Description = reader.GetString("description");
        }

        /// <summary>
        /// Adds name and description as input parameters after whatever the base class adds. Their
        /// names must match the receiving procedure's parameters.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, RequestIPGroup entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
        }

        /// <summary>
        /// Get all IP Address Groups.
        /// </summary>
        public IPGroupCollection GetAllIPAddressGroups()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetAllIpGroups");

            // With no rows, an empty collection is returned rather than null.
            IPGroupCollection ipGroupCollection = new IPGroupCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RequestIPGroup ipGroup = new RequestIPGroup();
                    PopulateEntityFromReader(reader, ipGroup);
                    ipGroupCollection.Add(ipGroup);
                }
            }
            return ipGroupCollection;
        }

        /// <summary>
        /// Builds count rows by hand rather than through PopulateEntityFromReader, because these
        /// rows hold a count and group fields instead of a full group. Unlike the IP address paging
        /// methods, no total count is read back.
        /// </summary>
        public IPAddressGroupCountCollection GetIPAddressGroupCount(int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetIPGroupCount");

            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            
            IPAddressGroupCountCollection ipAddressGroupCountCollection = new IPAddressGroupCountCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    IPAddressGroupCount ipAddressGroupCount = new IPAddressGroupCount();
                    ipAddressGroupCount.IPCount = reader.GetInt32("count");
                    // The null test uses column ordinal 1, the second column of the result set,
                    // while the values are read by name, so the procedure must keep a column in
                    // that position. For example, a row with count 7, null at ordinal 1 and an
                    // empty group_name yields IPCount 7, GroupId -1, and "Ungrouped" for both
                    // Description and GroupName.
                    if (!reader.IsDBNull(1))
                    {
                        ipAddressGroupCount.GroupId = reader.GetInt32("group_id");
                        ipAddressGroupCount.Description = reader.GetString("description");
                    }
                    else
                    {
                        ipAddressGroupCount.GroupId = -1;
                        ipAddressGroupCount.Description = "Ungrouped";
                    }
                    // GroupName is decided separately from the ordinal 1 check. A row can
                    // therefore keep a real group id yet show "Ungrouped" as its name if
                    // group_name comes back empty.
                    if (!string.IsNullOrEmpty(reader.GetString("group_name")))
                    {
                        ipAddressGroupCount.GroupName = reader.GetString("group_name");
                    }
                    else
                    {
                        ipAddressGroupCount.GroupName = "Ungrouped";
                    }
                    ipAddressGroupCountCollection.Add(ipAddressGroupCount);
                }
            }
            return ipAddressGroupCountCollection;
        }

        /// <summary>
        /// Same row mapping as GetIPAddressGroupCount but without sort inputs. The same reliance on
        /// column ordinal 1 applies.
        /// </summary>
        public IPAddressGroupCountCollection GetIPAddressGroupCountWithPaging(int pageSize, int pageIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetIPGroupCountWithPaging");

            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);

            IPAddressGroupCountCollection ipAddressGroupCountCollection = new IPAddressGroupCountCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    IPAddressGroupCount ipAddressGroupCount = new IPAddressGroupCount();
                    ipAddressGroupCount.IPCount = reader.GetInt32("count");
                    // Null at ordinal 1 gives GroupId -1 and Description "Ungrouped"; otherwise
                    // both are read by name.
                    if (!reader.IsDBNull(1))
                    {
                        ipAddressGroupCount.GroupId = reader.GetInt32("group_id");
                        ipAddressGroupCount.Description = reader.GetString("description");
                    }
                    else
                    {
                        ipAddressGroupCount.GroupId = -1;
                        ipAddressGroupCount.Description = "Ungrouped";
                    }
                    if (!string.IsNullOrEmpty(reader.GetString("group_name")))
                    {
                        ipAddressGroupCount.GroupName = reader.GetString("group_name");
                    }
                    else
                    {
                        ipAddressGroupCount.GroupName = "Ungrouped";
                    }
                    ipAddressGroupCountCollection.Add(ipAddressGroupCount);
                }
            }
            return ipAddressGroupCountCollection;
        }
    }
}
