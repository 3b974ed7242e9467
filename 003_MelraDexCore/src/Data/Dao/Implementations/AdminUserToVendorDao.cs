/*
 * Reads and writes rows that link an admin user to a vendor on a site, each through a stored
 * procedure on the default Enterprise Library database. The four procedure-name overrides and the
 * two populate overrides are supplied to BaseDao<AdminUserToVendor>. The extra query methods reuse
 * PopulateEntityFromReader, so every row maps the same way. Each method opens its own Database and
 * command, binds named parameters that must match the procedure's parameter names, and disposes
 * the reader before returning.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public sealed class AdminUserToVendorDao : BaseDao<AdminUserToVendor>, IAdminUserToVendorDao
	{
    /// <summary>
    /// Names of the insert, select, update and delete procedures for this entity, returned to the
    /// base class.
    /// </summary>
    protected override string InsertStoredProcedureName
    {
      get { return "adminPlatform_AddAdminUserToVendor"; }
    }

    protected override string SelectStoredProcedureName
    {
      get { return "adminPlatform_GetAdminUserToVendor"; }
    }

    protected override string UpdateStoredProcedureName
    {
      get { return "adminPlatform_UpdateAdminUserToVendor"; }
    }

    protected override string DeleteStoredProcedureName
    {
      get { return "adminPlatform_DeleteAdminUserToVendor"; }
    }

    protected override void PopulateEntityFromReader(NullableDataReader reader, AdminUserToVendor entity)
    {
      // The base call runs first to fill shared fields, then this row's user_id, vendor_id and
      // site_id are read as Int32.
      base.PopulateEntityFromReader(reader, entity);
      // populate from sql
      entity.UserId = reader.GetInt32("user_id");
      entity.VendorId = reader.GetInt32("vendor_id");
      entity.SiteId = reader.GetInt32("site_id");
    }

    protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, AdminUserToVendor entity)
    {
      // Base parameters are added before userId, vendorId and siteId, so the command carries both
      // sets.
      base.PopulateParametersFromEntity(db, command, entity);
      // add parameters from entity to sql
      db.AddInParameter(command, "userId", System.Data.DbType.Int32, entity.UserId);
      db.AddInParameter(command, "vendorId", System.Data.DbType.Int32, entity.VendorId);
      db.AddInParameter(command, "siteId", System.Data.DbType.Int32, entity.SiteId);
    }

    /// <summary>
    /// Deletes the admin user by user id.
    /// </summary>
    /// <param name="userId">The user id.</param>
    public void DeleteAdminUserByUserId(int userId)
    {
      // Runs the delete procedure keyed by user id; no rows or counts are read back.
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("adminPlatform_DeleteAdminUserToVendorByUserId");

      db.AddInParameter(cmd, "userId", DbType.Int32, userId);
      db.ExecuteNonQuery(cmd);
    }

    /// <summary>
    /// Gets the admin user vendor associations by user id and vendor id.
    /// </summary>
    /// <param name="userId">The user id.</param>
    /// <param name="vendorId">The vendor id.</param>
    /// <returns></returns>
    public AdminUserToVendorCollection GetAdminUserVendorAssociationsByUserIdVendorId(int userId, int vendorId)
    {
      // Both ids are bound, so only links matching the user and the vendor are expected back, and
      // rows become entities in reader order.
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("adminPlatform_GetAdminUserToVendorByUserIdVendorId");

      db.AddInParameter(cmd, "userId", DbType.Int32, userId);
      db.AddInParameter(cmd, "vendorId", DbType.Int32, vendorId);

      // Stays empty when the procedure returns no rows, so callers get an empty collection rather
      // than null.
      AdminUserToVendorCollection adminUserVendorAssociations = new AdminUserToVendorCollection();

      // The using block disposes the reader even if mapping a row throws.
      using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
      {
        // Each row yields a new AdminUserToVendor, so the collection holds one entity per returned
        // row.
        while (reader.Read())
        {
          AdminUserToVendor entity = new AdminUserToVendor();
          PopulateEntityFromReader(reader, entity);
          adminUserVendorAssociations.Add(entity);
        }
      }

      return adminUserVendorAssociations;
    }

    public AdminUserToVendorCollection GetAdminUserVendorAssociationsByUserId(int userId)
    {
      // Same read loop as the user-and-vendor lookup, filtered only by user id.
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("adminPlatform_GetAdminUserToVendorByUserId");

      db.AddInParameter(cmd, "userId", DbType.Int32, userId);

      AdminUserToVendorCollection adminUserVendorAssociations = new AdminUserToVendorCollection();

      using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
      {
        while (reader.Read())
        {
          AdminUserToVendor entity = new AdminUserToVendor();
          PopulateEntityFromReader(reader, entity);
          adminUserVendorAssociations.Add(entity);
        }
      }

      return adminUserVendorAssociations;
    }

    /// <summary>
    /// Gets the admin user vendor associations by vendor id.
    /// </summary>
    /// <param name="vendorId">The vendor id.</param>
    /// <returns></returns>
    public AdminUserToVendorCollection GetAdminUserVendorAssociationsByVendorId(int vendorId)
    {
      // Same read loop, filtered only by vendor id.
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("adminPlatform_GetAdminUserToVendorByVendorId");

      db.AddInParameter(cmd, "vendorId", DbType.Int32, vendorId);

      AdminUserToVendorCollection adminUserVendorAssociations = new AdminUserToVendorCollection();

      using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
      {
        while (reader.Read())
        {
          AdminUserToVendor entity = new AdminUserToVendor();
          PopulateEntityFromReader(reader, entity);
          adminUserVendorAssociations.Add(entity);
        }
      }

      return adminUserVendorAssociations;
    }

    /// <summary>
    /// Gets the admin user vendor associations by vendor id and role.
    /// </summary>
    /// <param name="vendorId">The vendor id.</param>
    /// <param name="role">The user role.</param>
    /// <returns></returns>
    public AdminUserToVendorCollection GetAdminUserVendorAssociationsByVendorIdRole(int vendorId, string role)
    {
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("adminPlatform_GetAdminUserToVendorByVendorIdRole");

      db.AddInParameter(cmd, "vendorId", DbType.Int32, vendorId);
      // The role travels as a string in the roleName parameter alongside the vendor id.
      db.AddInParameter(cmd, "roleName", DbType.String, role);

      AdminUserToVendorCollection adminUserVendorAssociations = new AdminUserToVendorCollection();

      using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
      {
        while (reader.Read())
        {
          AdminUserToVendor entity = new AdminUserToVendor();
          PopulateEntityFromReader(reader, entity);
          adminUserVendorAssociations.Add(entity);
        }
      }

      return adminUserVendorAssociations;
    }

    /// <summary>
    /// Deletes the admin user to vendor by admin user to vendor id.
    /// </summary>
    /// <param name="adminUserToVendorId">The admin user to vendor id.</param>
    public void DeleteAdminUserToVendorByAdminUserToVendorId(int adminUserToVendorId)
    {
      Database db = DatabaseFactory.CreateDatabase();
      System.Data.Common.DbCommand cmd = db.GetStoredProcCommand("adminPlatform_DeleteAdminUserToVendorById");

      // The parameter name is passed exactly as written and has to match the procedure's own
      // parameter name for the id to bind.
      db.AddInParameter(cmd, "adminUserToVendrId", DbType.Int32, adminUserToVendorId);
      db.ExecuteNonQuery(cmd);
    }

  }
}
