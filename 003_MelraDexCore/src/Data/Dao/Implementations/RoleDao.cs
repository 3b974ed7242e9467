/*
 * Maps Role entities to stored procedures. The procedure-name overrides and the name-only populate
 * overrides serve the BaseDao base class, and two query methods list all roles or find one by
 * name. Each call creates its own Database and disposes its reader, so no state is kept between
 * calls.
 */
using System;
using System.Text;

using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;


namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class RoleDao : BaseDao<Role>, IRoleDao
    {
     
        protected override string InsertStoredProcedureName
        {
            get { return "adminUser_AddRole"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminUser_GetRoleDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminUser_UpdateRole"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminUser_DeleteRole"; }
        }

        /// <summary>
        /// Beyond the base columns, only the name column is read, so any procedure feeding this
        /// method must return it.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Role entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.Name = reader.GetString("name");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Role entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "name", DbType.String, entity.Name);
        }

        public RoleCollection GetRoles()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminUser_GetRoleList");

            // With no rows, an empty collection is returned rather than null.
            RoleCollection roles = new RoleCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Role role = new Role();
                    PopulateEntityFromReader(reader, role);
                    roles.Add(role);
                }
            }

            return roles;
        }

        public Role GetRoleByName(string roleName)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminUser_GetRoleByName");            
            db.AddInParameter(command, "name", DbType.String, roleName);
            // The role is created before the query, so when no row matches, the method returns a
            // new, unpopulated Role instead of null. A null check cannot detect a missing role.
            Role role = new Role();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is mapped; any further rows are ignored.
                if (reader.Read())
               {
                    PopulateEntityFromReader(reader, role);
                }
            }
            return role;
        }
    }
}
