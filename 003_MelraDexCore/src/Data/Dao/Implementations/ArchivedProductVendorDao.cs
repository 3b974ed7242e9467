/*
 * Inserts links between an archived product and a vendor through one stored procedure, mapping
 * rows and inputs for those two ids only.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class ArchivedProductVendorDao : BaseDao<ArchivedProductVendor>, IArchivedProductVendorDao
	{
		#region IDao<ArchivedProductVendor> Members
		protected override string InsertStoredProcedureName
		{
			get { return "adminArchivedProductVendor_AddArchivedProductVendor"; }
		}
		protected override string SelectStoredProcedureName
		{
			get { throw new NotImplementedException(); }
		}
		protected override string UpdateStoredProcedureName
		{
			get { throw new NotImplementedException(); }
		}
		protected override string DeleteStoredProcedureName
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// The base mapping runs first. ArchivedProductId is then filled from the
		/// archived_vendor_id column, so the result set must carry that column name.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, ArchivedProductVendor entity)
		{
			base.PopulateEntityFromReader(reader, entity);
            entity.ArchivedProductId = reader.GetInt32("archived_vendor_id");
            entity.VendorId = reader.GetInt32("vendor_id");
		}

		protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, ArchivedProductVendor entity)
		{
            // The inputs are the entity's two ids, named in camelCase for the insert procedure.
            db.AddInParameter(command, "archivedProductId", System.Data.DbType.Int32, entity.ArchivedProductId);
            db.AddInParameter(command, "vendorId", System.Data.DbType.Int32, entity.VendorId);
		}

		#endregion
	}
}
