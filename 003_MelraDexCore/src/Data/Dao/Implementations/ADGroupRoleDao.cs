/*
 * Maps AD group-to-role rows between the database and ADGroupRole entities through stored
 * procedures. The four procedure-name overrides and the two populate methods are what BaseDao is
 * given to work with. The two list methods reuse the same reader mapping for every returned row.
 * Each method opens its own Database from DatabaseFactory, and the class holds no fields.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public sealed class ADGroupRoleDao : BaseDao<ADGroupRole>, IADGroupRoleDao
	{
		#region Properties

		/// <summary>
		/// These overrides only supply procedure names to BaseDao; the calls that run them live in
		/// the base class.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get
			{
				return "adminUser_AddAdgroupRole";
			}
		}

		protected override string SelectStoredProcedureName
		{
			get
			{
				return "adminUser_GetAdgroupRoleDetail";
			}
		}

		protected override string UpdateStoredProcedureName
		{
			get
			{
				return "adminUser_UpdateAdgroupRole";
			}
		}

		protected override string DeleteStoredProcedureName
		{
			get
			{
				return "adminUser_DeleteAdgroupRole";
			}
		}

		#endregion

		#region Populate Methods

		protected override void PopulateEntityFromReader(NullableDataReader reader, ADGroupRole entity)
		{
			// The base mapping runs first, then the role columns. site_id is read as nullable, so
			// a row without a site leaves SiteId null.
			base.PopulateEntityFromReader(reader, entity);
			entity.SiteId = reader.GetNullableInt32("site_id");
			entity.RoleId = reader.GetInt32("role_id");
			entity.DomainUserGroup = reader.GetString("domain_user_group");
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ADGroupRole entity)
		{
			// These parameter names must match the stored procedures' parameter names. The base
			// class adds its own parameters before these.
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "siteId", DbType.String, entity.SiteId);
			db.AddInParameter(command, "roleId", DbType.String, entity.RoleId);
			db.AddInParameter(command, "domainUserGroup", DbType.String, entity.DomainUserGroup);
		}

		#endregion


		public ADGroupRoleCollection GetADGroupRoleList()
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("adminUser_GetAdgroupRoleDetailList");
			ADGroupRoleCollection collection = new ADGroupRoleCollection();
			// Each row gets a fresh entity. With no rows the method returns an empty collection,
			// not null.
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					ADGroupRole entity = new ADGroupRole();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}
			return collection;
		}


		public ADGroupRoleCollection GetADGroupRoleListByGroups(string adgroups)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("adminUser_GetAdgroupRoleDetailByGroups");
			// The adgroups string is passed unchanged as a single parameter, so its format is
			// whatever adminUser_GetAdgroupRoleDetailByGroups expects.
			db.AddInParameter(dbCommand, "adgroups", DbType.String, adgroups);
			ADGroupRoleCollection collection = new ADGroupRoleCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					ADGroupRole entity = new ADGroupRole();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}
			return collection;
		}
	}
}
