using System.Data.Common;
using System.Data.SqlClient;
using System.Data;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Implements <see cref="IUserRoleDao" />.
	/// </summary>
	public sealed class UserRoleDao : BaseDao<UserRole>, IUserRoleDao
	{
        #region Overridden Methods

        /// <summary>
        /// Gets the Insert stored procedure name. Every derived class should implement this method
        /// returning the stored procedure name used for the Insert operation.
        /// </summary>
        protected override string InsertStoredProcedureName
		{
            get { return "adminUser_AddUserRole"; }
		}

        /// <summary>
        /// Gets the Select stored procedure name. Every derived class should implement this method
        /// returning the stored procedure name used for the Select operation.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "adminUser_GetUserRoleDetail"; }
        }

        /// <summary>
        /// Gets the Update stored procedure name. Every derived class should implement this method
        /// returning the stored procedure name used for the Update operation.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminUser_UpdateUserRole"; }
        }

        /// <summary>
        /// Gets the Delete stored procedure name. Every derived class should implement this method
        /// returning the stored procedure name used for the Delete operation.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminUser_DeleteUserRole"; }
        }


        /// <summary>
        /// Every derived class should implement this section filling the entity with the information 
        /// read using the provided reader.
        /// </summary>
        /// <param name="reader">Datareader used to populate the entity.</param>
        /// <param name="entity">Entity type supported in the data access.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, UserRole entity)
        {
            // The base call runs first so the shared fields it reads are filled before the
            // role-specific columns.
            base.PopulateEntityFromReader(reader, entity);
            entity.UserId = reader.GetInt32("user_id");
            entity.RoleId = reader.GetInt32("role_id");
            // site_id is read as nullable because a role may be held overall rather than for one
            // site; a null SiteId marks such a global assignment.
            entity.SiteId = reader.GetNullableInt32("site_id");
        }

        /// <summary>
        /// Every derived class should implement this section populating the IDbCommand adding the parameters
        /// taking data from the entity.
        /// </summary>
        /// <param name="db">Database object used to create command parameters.</param>
        /// <param name="command">Command where parameters will be added.</param>
        /// <param name="entity">Entity used as a data provider for the command parameters.</param>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, UserRole entity)
        {
            // Base parameters are added first; the stored procedures bind by name, so the names
            // userId, roleId and siteId must match their parameter names exactly.
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "roleId", DbType.Int32, entity.RoleId);
            // SiteId is nullable, so a null here sends a database null, which the stored
            // procedures take to mean the role applies across all sites.
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
        }
        #endregion

        #region IUserRolesDao Impemenation

        /// <summary>
        /// Gets the User Roles based on site ID.
        /// </summary>
        /// <param name="userId">The user ID.</param>
        /// <param name="siteId">The site ID.</param>
        /// <returns>UserRoleCollection instance.</returns>
        public UserRoleCollection GetUserRoles(int userId, int? siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_GetUserRoleByUserIdSiteIdList");
            database.AddInParameter(command, "userId", DbType.Int32, userId);
            // A null siteId is passed through as a database null rather than being replaced by a
            // default, so the procedure decides whether that means global roles only or every role
            // of the user.
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            UserRoleCollection userroleCollection = new UserRoleCollection();

            // The reader is disposed by the using block even when populating an entity throws, so
            // the connection opened by ExecuteReader is not left held.
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    UserRole role = new UserRole();
                    PopulateEntityFromReader(reader, role);
                    userroleCollection.Add(role);
                }
                // Returning inside the using block still disposes the reader first; an empty
                // result set yields an empty collection, never null.
                return userroleCollection;
            }
        }

        /// <summary>
        /// Gets the User Roles based on UserId.
        /// </summary>
        /// <param name="userId">The user ID.</param>
        /// <returns>UserRoleCollection instance.</returns>
        public UserRoleCollection GetUserRoles(int userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_GetUserRoleByUserIdList");
            database.AddInParameter(command, "userId", DbType.Int32, userId);

            UserRoleCollection userroleCollection = new UserRoleCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    UserRole role = new UserRole();
                    PopulateEntityFromReader(reader, role);
                    userroleCollection.Add(role);
                }
                return userroleCollection;
            }
        }

        /// <summary>
        /// Deletes roles for the given user
        /// </summary>
        /// <param name="userId">userId of the user to remove roles for</param>
        public void DeleteRolesForUser(int userId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_DeleteRolesByUserId");
            database.AddInParameter(command, "userId", DbType.Int32, userId);
            // Every role row for the user goes at once, whatever its site.
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes all the member roles for all the users in the given site
        /// </summary>
        /// <param name="siteId">siteId of the site to remove member roles for</param>
        public void DeleteUserRoles(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_DeleteUserRoleBySiteIdList");
            // Removes role rows for every user of the site in one call; the procedure's own scope
            // decides whether global rows with no site are kept.
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the user role collection by site id and role id
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="roleId">The role id.</param>
        /// <returns>A list of <see cref="UserRole"/> objects</returns>
        public UserRoleCollection GetUserRoleCollectionBySiteIdRoleId(int siteId, int roleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_getUserRoleCollectionBySiteIDRoleId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.AddInParameter(command, "roleId", DbType.Int32, roleId);

            UserRoleCollection userRoles = new UserRoleCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    UserRole role = new UserRole();
                    PopulateEntityFromReader(reader, role);
                    userRoles.Add(role);
                }
                return userRoles;
            }
        }

        /// <summary>
        /// Deletes the user roles for site.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="siteId">The site id.</param>
        public void DeleteUserRolesForSite(int userId, int? siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_DeleteUserRoleByUserIdSiteIdList");
            database.AddInParameter(command, "userId", DbType.Int32, userId);
            // Here too a null siteId goes through as a database null, so which rows are removed
            // for it is decided by the procedure, not by this method.
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the member roles by role id.
        /// </summary>
        /// <param name="roleId">The role id.</param>
        public void DeleteUserRolesByRoleId(int roleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_DeleteUserRoleByRoleIdList");
            database.AddInParameter(command, "roleId", DbType.Int32, roleId);
            // Removes the role from every user across all sites, including global assignments if
            // the procedure matches on role alone.
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Deletes the user roles assigned to sites.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <param name="roleId">The role id.</param>
        public void DeleteUserRolesAssignedToSites(int userId, int roleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminUser_DeleteUserRoleByUserIdRoleIdList");
            database.AddInParameter(command, "userId", DbType.Int32, userId);
            database.AddInParameter(command, "roleId", DbType.Int32, roleId);
            // Only the user and role are sent; which site-bound rows go is left to the procedure.
            database.ExecuteNonQuery(command);
        }

        #endregion
    }
}
