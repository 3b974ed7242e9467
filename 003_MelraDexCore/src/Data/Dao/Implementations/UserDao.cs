using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations {
	/// <summary>
	/// Dao class for User entity
	/// </summary>
	public sealed class UserDao : BaseDao<User>, IUserDao {
		/// <summary>
		/// Returns the stored procedure for the insert operation
		/// </summary>
		protected override string InsertStoredProcedureName {
			get { return "adminUser_AddUser"; }
		}

		/// <summary>
		/// Returns the stored procedure for the Selection operation
		/// </summary>
		protected override string SelectStoredProcedureName {
			get { return "publicUser_GetUserDetail"; }
		}

		/// <summary>
		/// Returns the stored procedure for the Update operation
		/// </summary>
		protected override string UpdateStoredProcedureName {
			get { return "adminUser_UpdateUser"; }
		}

		/// <summary>
		/// Returns the stored procedure for the Delete operation
		/// </summary>
		protected override string DeleteStoredProcedureName {
			get { return "adminUser_DeleteUser"; }
		}

		/// <summary>
		/// Populates an entity from the data provided
		/// </summary>
		/// <param name="reader">Data source</param>
		/// <param name="entity">Entity to be populated</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, User entity) {
			base.PopulateEntityFromReader(reader, entity);
			// The ASP.NET user id can be null, so a platform user may exist without a linked
			// membership account.
			entity.AspnetUserId = reader.GetNullableGuid("aspnet_user_id");
			entity.FirstName = reader.GetString("first_name");
			entity.LastName = reader.GetString("last_name");
			// A null salutation comes back as null rather than zero, and it is written back as
			// null by the parameter code below.
			entity.Salutation = reader.GetNullableInt32("salutation_id"); // this can be null
			entity.EmailHtml = reader.GetBoolean("email_html");
			entity.IsSupperUser = reader.GetBoolean("is_supper_user");
			entity.StatusTypeId = (UserStatusType)reader.GetInt32("user_status_type_id");
			entity.CountryId = reader.GetInt32("country_id");
			entity.TwoFactorAuthEnabled = reader.GetBoolean("two_factor_enabled");
		}

		/// <summary>
		/// Populate Parameters from the entity
		/// </summary>
		/// <param name="db">Database Instance</param>
		/// <param name="command">Command</param>
		/// <param name="entity">Entity to be populated</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, User entity) {
			base.PopulateParametersFromEntity(db, command, entity);
			// These parameters map one-to-one to the columns read above, so adding a field means
			// changing both methods and the procedures.
			db.AddInParameter(command, "aspNetUserId", DbType.Guid, entity.AspnetUserId);
			db.AddInParameter(command, "firstName", DbType.String, entity.FirstName);
			db.AddInParameter(command, "lastName", DbType.String, entity.LastName);
			db.AddInParameter(command, "salutationId", DbType.Int32, entity.Salutation);
			db.AddInParameter(command, "emailHtml", DbType.Boolean, entity.EmailHtml);
			db.AddInParameter(command, "isSupperUser", DbType.Boolean, entity.IsSupperUser);
			db.AddInParameter(command, "userStatusTypeId", DbType.Int32, entity.StatusTypeId);
			db.AddInParameter(command, "countryId", DbType.Int32, entity.CountryId);
			db.AddInParameter(command, "twoFactorEnabled", DbType.Boolean, entity.TwoFactorAuthEnabled);
		}

		/// <summary>
		/// Returns a user by asp net user id
		/// </summary>
		public User GetUserByAspNetUserId(Guid aspnetUserId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand command = database.GetStoredProcCommand("adminUser_GetUserByAspNetUserIdList");

			database.AddInParameter(command, "id", DbType.Guid, aspnetUserId);

			User user = null;

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				// Every row is read, but only the last one is kept, so the procedure's ordering
				// decides which user is returned when several share the id. Null is returned when
				// nothing matches.
				while (reader.Read())
				{
					user = new User();
					PopulateEntityFromReader(reader, user);
				}
				// The return sits inside the using block, and the reader is still disposed when
				// the method exits.
				return user;
			}
		}

		/// <summary>
		/// Deletes all the users without roles
		/// </summary>
		public void DeleteAllUsersWithoutRoles()
		{
			//Initialization
			Database database = DatabaseFactory.CreateDatabase();

			// The procedure chooses which users count as having no roles. Running this before the
			// two ASP.NET clean-ups below may affect what those leave behind.
			var command = database.GetStoredProcCommand("adminUser_DeleteUserList");

			database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// Returns the super users
		/// </summary>
		/// <returns>UserCollection</returns>
		public UserCollection GetSupperUsers()
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand command = database.GetStoredProcCommand("adminUser_GetSupperUsers");

			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					User entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Returns the user collection by the passed SiteId
		/// </summary>
		/// <returns>UserCollection</returns>
		public UserCollection GetUsers(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand command = database.GetStoredProcCommand("adminUser_GetUserBySiteId");

			database.AddInParameter(command, "siteId", DbType.Int32, siteId);

			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					User entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Deletes all the AspNetMemberships without an administrator user
		/// </summary>
		public void DeleteAllAspNetMembershipsWithoutAdminUser()
		{
			//Initialization
			Database database = DatabaseFactory.CreateDatabase();

			// This is a bulk delete whose scope is set entirely by the procedure. It takes no
			// parameters and cannot be limited from here.
			var command = database.GetStoredProcCommand("adminUser_DeleteAspnetMembershipList");

			database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// Deletes all the AspNetUsers without an administrator user
		/// </summary>
		public void DeleteAllAspNetUsersWithoutAdminUser()
		{
			//Initialization
			Database database = DatabaseFactory.CreateDatabase();

			var command = database.GetStoredProcCommand("adminUser_DeleteAspnetUserList");

			database.ExecuteNonQuery(command);
		}

		/// <summary>
		/// Returns all the user records
		/// </summary>
		/// <returns>UserCollection object</returns>
		public UserCollection GetUserListWithoutSuperUser()
		{
			//Initialization
			Database database = DatabaseFactory.CreateDatabase();

			var command = database.GetStoredProcCommand("adminUser_GetUserList");

			//Get collection
			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Returns the user collection by the passed SiteId
		/// </summary>
		/// <returns>UserCollection</returns>
		public UserCollection GetUsers(int siteId, int startRowIndex, int endRowIndex)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand command = database.GetStoredProcCommand("adminUser_GetUserBySiteIdStartRowIndexEndRowIndexList");

			database.AddInParameter(command, "siteId", DbType.Int32, siteId);
			database.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
			database.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);
			// The size 4 matches the width of an Int32. The total count is the number of matching
			// rows overall, not the number of rows on this page.
			database.AddOutParameter(command, "totalRecords", DbType.Int32, 4);

			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					User entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			// Output parameters are only filled once the reader has been closed, so this read must
			// stay after the using block.
			collection.TotalCount = (int?)database.GetParameterValue(command, "totalRecords");

			return collection;
		}

		/// <summary>
		/// Returns a page of the user records
		/// </summary>
		/// <returns>UserCollection object</returns>
		public UserCollection GetUserListWithoutSuperUser(int startRowIndex, int endRowIndex)
		{
			// Initialization
			Database database = DatabaseFactory.CreateDatabase();

			var command = database.GetStoredProcCommand("adminUser_GetUserByStartRowIndexEndRowIndexList");

			// The start and end indexes are passed to the procedure as they are. Whether the ends
			// are included, and whether counting starts at zero or one, is up to the procedure.
			database.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
			database.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);
			database.AddOutParameter(command, "totalRecords", DbType.Int32, 4);

			//Get collection
			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			// This follows the same rule as the other paged query: the total is read only after
			// the reader has been disposed.
			collection.TotalCount = (int?)database.GetParameterValue(command, "totalRecords");

			//Return collection
			return collection;
		}

		/// <summary>
		/// Returns the user collection by the passed SiteId
		/// </summary>
		/// <param name="siteId"></param>
		/// <returns>UserCollection</returns>
		public UserCollection GetUsersAssignedToSite(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand command = database.GetStoredProcCommand("adminUser_GetUserBySiteIdList");

			database.AddInParameter(command, "siteId", DbType.Int32, siteId);

			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					User entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Returns the user collection by the passed SiteId
		/// </summary>
		/// <param name="siteId"></param>
		/// <returns>UserCollection</returns>
		public UserCollection GetAllUsersAssignedToSite(int siteId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand command = database.GetStoredProcCommand("adminUser_GetAllUsersBySiteId");

			database.AddInParameter(command, "siteId", DbType.Int32, siteId);

			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					User entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Returns the user collection by the passed SiteId
		/// </summary>
		/// <param name="siteId"></param>
		/// <param name="roles"></param>
		/// <returns>UserCollection</returns>
		public UserCollection GetUsersForRolesBySiteId(int siteId, string roles)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand command = database.GetStoredProcCommand("adminUser_GetUsersForRolesList");

			database.AddInParameter(command, "siteId", DbType.Int32, siteId);
			// The roles travel as one delimited string, which the procedure splits.
			database.AddInParameter(command, "roles", DbType.String, roles);

			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					User entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Returns the entities based on the filter
		/// </summary>
		/// <param name="parameter"></param>
		/// <returns></returns>
		public UserCollection GetUserCollection(AdminUserListQueryParameter parameter)
		{
			//Initialization
			var builder = new AdminUserListQueryBuilder(parameter);

			Database database = DatabaseFactory.CreateDatabase();
			// The generated SQL text runs through a generic procedure that also returns the total
			// count. First and last name are passed as bound parameters, not placed inside the
			// query text.
			var command = database.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");

			database.AddInParameter(command, "query", DbType.String, builder.BuildQuery());
			database.AddInParameter(command, "param1", DbType.String, parameter.FirstName);
			database.AddInParameter(command, "param2", DbType.String, parameter.LastName);
			database.AddOutParameter(command, "totalCount", DbType.Int32, 4);

			//Get collection
			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			// This is read after the reader is disposed so that the output value is available. It
			// is null if the procedure never sets it.
			collection.TotalCount = (int?)database.GetParameterValue(command, "totalCount");

			return collection;
		}

		public UserCollection GetAllUsers()
		{
			//Initialization
			Database database = DatabaseFactory.CreateDatabase();

			var command = database.GetStoredProcCommand("adminUser_GetAllUsers");

			//Get collection
			UserCollection collection = new UserCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var entity = new User();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			return collection;
		}

		/// <summary>
		/// Update the Two Factor Auth field of the User entity based on the parameters provided
		/// </summary>
		/// <param name="userId">User's Id</param>
		/// <param name="isEnabled">Two Factor Auth field value</param>
		public void UpdateUserTwoFactorAuthStatus(int userId, bool isEnabled)
		{
			//Initialization
			Database database = DatabaseFactory.CreateDatabase();

			var command = database.GetStoredProcCommand("adminUser_UpdateTwoFactorAuthOfUser");
			database.AddInParameter(command, "userId", DbType.Int32, userId);
			database.AddInParameter(command, "isEnabled", DbType.Boolean, isEnabled);
			// Only the two-factor flag changes, and the rest of the user row is left as it is.
			database.ExecuteNonQuery(command);
		}
	}
}
