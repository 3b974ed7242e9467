using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations {
	/// <summary>
	/// Dao for UserAgent Entity
	/// </summary>
	[Interceptor(typeof(Caching.CachingInterceptor))]
	public sealed class UserAgentDao : BaseDao<UserAgent>, IUserAgentDao {
		/// <summary>
		/// Returns the stored procedure for deletion
		/// </summary>
		protected override string DeleteStoredProcedureName {
			get { return "adminSpiderManagement_DeleteUserAgent"; }
		}

		/// <summary>
		/// Returns the stored procedure for insertion
		/// </summary>
		protected override string InsertStoredProcedureName {
			get { return "adminSpiderManagement_AddUserAgent"; }
		}

		/// <summary>
		/// Returns the stored procedure for update
		/// </summary>
		protected override string UpdateStoredProcedureName {
			get { return "adminSpiderManagement_UpdateUserAgent"; }
		}

		/// <summary>
		/// Returns the stored Procedure for Selection
		/// </summary>
		protected override string SelectStoredProcedureName {
			get { return "adminSpiderManagement_GetUserAgentDetail"; }
		}

		/// <summary>
		/// Populates the entity from the reader
		/// </summary>
		/// <param name="reader">Data Source</param>
		/// <param name="entity">Entity to be populated</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, UserAgent entity) {
			base.PopulateEntityFromReader(reader, entity);
			entity.Name = reader.GetString("name");
			entity.Description = reader.GetString("description");
			entity.Blocked = reader.GetBoolean("blocked");
			// Together with the name, this flag controls how an incoming agent is compared against
			// the stored entry.
			entity.FullNameMatch = reader.GetBoolean("full_name_match");
		}

		/// <summary>
		/// Populates the parameters from the entity
		/// </summary>
		/// <param name="db">Database Instance</param>
		/// <param name="command">Command</param>
		/// <param name="entity">Entity to be populated</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, UserAgent entity) {
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "name", DbType.String, entity.Name);
			db.AddInParameter(command, "description", DbType.String, entity.Description);
			db.AddInParameter(command, "blocked", DbType.Boolean, entity.Blocked);
			db.AddInParameter(command, "full_name_match", DbType.Boolean, entity.FullNameMatch);
		}

		/// <summary>
		/// Returns all the User Agents
		/// </summary>
		/// <returns>User Agent collection</returns>
		public UserAgentCollection GetAllUserAgents() {
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand command = database.GetStoredProcCommand("adminSpiderManagement_GetAllUserAgents");
			UserAgentCollection collection = new UserAgentCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command))) {
				while (reader.Read()) {
					UserAgent entity = new UserAgent();
					this.PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}

			// This always returns a collection, which is empty when no agents are stored.
			return collection;
		}
	}
}
