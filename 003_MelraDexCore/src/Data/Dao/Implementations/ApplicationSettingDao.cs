using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Used to access, create, update, and delete application settings.
	/// </summary>
	[Interceptor(typeof(CachingInterceptor))]
	public sealed class ApplicationSettingDao : BaseDao<ApplicationSetting>, IApplicationSettingDao
	{
		#region Constants
		/* No constants */
		#endregion

		#region Protected Properties
		/// <summary>
		/// Gets the name of select stored procedure.
		/// </summary>
		/// <value>The name of select stored procedure.</value>
		protected override string SelectStoredProcedureName
		{
			get { return "publicApplication_GetApplicationSettingDetail"; }
		}

		/// <summary>
		/// Gets the name of insert stored procedure.
		/// </summary>
		/// <value>The name of insert stored procedure.</value>
		protected override string InsertStoredProcedureName
		{
			get { return "adminApplication_AddApplicationSetting"; }
		}

		/// <summary>
		/// Gets the name of update stored procedure.
		/// </summary>
		/// <value>The name of update stored procedure.</value>
		protected override string UpdateStoredProcedureName
		{
			get { return "adminApplication_UpdateApplicationSetting"; }
		}

		/// <summary>
		/// Gets the name of delete stored procedure.
		/// </summary>
		/// <value>The name of delete stored procedure.</value>
		protected override string DeleteStoredProcedureName
		{
			get { return "adminApplication_DeleteApplicationSetting"; }
		}
		#endregion

		#region Protected Methods
		/// <summary>
		/// Populates the entity from reader.
		/// </summary>
		/// <param name="reader">The reader.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ApplicationSetting entity)
		{
			base.PopulateEntityFromReader(reader, entity);

			entity.Value = reader.GetString("value");
			entity.Name = reader.GetString("name");
		}

		/// <summary>
		/// Populates the parameters from entity.
		/// </summary>
		/// <param name="db">The database.</param>
		/// <param name="command">The command.</param>
		/// <param name="entity">The entity.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ApplicationSetting entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "name", DbType.String, entity.Name);
			db.AddInParameter(command, "value", DbType.String, entity.Value);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Retrieves an application setting with the specified setting name.
		/// </summary>
		/// <param name="settingName">The setting name to retrieve.</param>
		/// <returns>
		/// Returns the <see cref="ApplicationSetting"/> with the specified setting name.
		/// </returns>
		public ApplicationSetting GetApplicationSetting(string settingName)
		{
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("publicApplication_GetApplicationSettingBySettingNameDetail");

			// The setting name is sent as a parameter and is never concatenated into the SQL.
			db.AddInParameter(command, "settingName", DbType.String, settingName);

			ApplicationSetting entity = null;

			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				// Unlike the other single-item reads, this loops over every row, so the last
				// matching row wins. When nothing matches, it returns null.
				while (reader.Read())
				{
					entity = new ApplicationSetting();
					this.PopulateEntityFromReader(reader, entity);
				}
			}

			return entity;
		}

		/// <summary>
		/// Retrieves a collection of application settings.
		/// </summary>
		/// <returns>
		/// Returns the <see cref="ApplicationSettingCollection"/> with application settings.
		/// </returns>
		public ApplicationSettingCollection GetApplicationSettings()
		{
			var db = DatabaseFactory.CreateDatabase();
			var command = db.GetStoredProcCommand("publicApplication_GetApplicationSettings");

			// Returns every setting, and an empty collection when there are none.
			var entityList = new ApplicationSettingCollection();

			using (var reader = new NullableDataReader(db.ExecuteReader(command)))
			{
				while (reader.Read())
				{
					var applicationSetting = new ApplicationSetting();
					this.PopulateEntityFromReader(reader, applicationSetting);
					entityList.Add(applicationSetting);
				}
			}

			return entityList;
		}
		#endregion
	}
}
