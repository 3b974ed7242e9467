/*
 * Inserts links between an archived product and a category through a single insert procedure.
 * PopulateEntityFromReader adds the two link ids on top of the base mapping, and
 * PopulateParametersFromEntity sends those same two values as the only inputs.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
	public class ArchivedProductCategoryDao: BaseDao<ArchivedProductCategory>, IArchivedProductCategoryDao
	{
		#region IDao<ArchivedProductCategory> Members
		protected override string InsertStoredProcedureName
		{
			get { return "adminArchivedProductCategory_AddArchivedProductCategory"; }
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

		protected override void PopulateEntityFromReader(NullableDataReader reader, ArchivedProductCategory entity)
		{
			// The base mapping runs first, and then the two id columns are read on top of it.
			base.PopulateEntityFromReader(reader, entity);
            entity.ArchivedProductId = reader.GetInt32("archived_product_id");
            entity.CategoryId = reader.GetInt32("category_id");
		}

		protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, ArchivedProductCategory entity)
		{
            // These input names are camelCase while the read columns are snake_case. Each set must
            // match its procedure or its result set.
            db.AddInParameter(command, "archivedProductId", System.Data.DbType.Int32, entity.ArchivedProductId);
            db.AddInParameter(command, "categoryId", System.Data.DbType.Int32, entity.CategoryId);
		}

		#endregion
    }
}
