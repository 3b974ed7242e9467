using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations {
	/// <summary>
	/// Dao for the UploadedProductSpecification Entity
	/// </summary>
	public sealed class UploadedProductSpecificationDao : BaseDao<UploadProductSpecification>, IUploadedProductSpecificationDao {
		/// <summary>
		/// Returns the Stored Procedure for inserting
		/// </summary>
		protected override string InsertStoredProcedureName {
			get { return "adminUploadedProduct_AddUploadedProductSpecification"; }
		}

		/// <summary>
		/// Returns the Stored Procedure for Selection
		/// </summary>
		protected override string SelectStoredProcedureName {
			get { return "adminUploadedProduct_GetUploadedProductSpec"; }
		}

		/// <summary>
		/// Returns the Stored procedure for deletion
		/// </summary>
		protected override string DeleteStoredProcedureName {
			get { return "adminUploadedProduct_DeleteUploadedProductSpecification"; }
		}

		/// <summary>
		/// Populates the entity with the data from the reader
		/// </summary>
		/// <param name="reader">Reader containing the data</param>
		/// <param name="entity">Entity to be populated</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, UploadProductSpecification entity) {
			// The base class fills the shared columns first; the lines below add only the columns
			// specific to this entity.
			base.PopulateEntityFromReader(reader, entity);
			entity.ProductUploadId = reader.GetInt32("product_upload_id");
			entity.SpecificationName = reader.GetString("specification_name");
			entity.SpecificationValue = reader.GetString("specification_value");
		}

		/// <summary>
		/// Populates the Parameters from the entity
		/// </summary>
		/// <param name="db">Database Instance</param>
		/// <param name="command">Command instance</param>
		/// <param name="entity">Entity to be populated</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, UploadProductSpecification entity) {
			base.PopulateParametersFromEntity(db, command, entity);

			// Parameter names must match the stored procedure's parameter names exactly, because
			// they are bound by name rather than by position.
			db.AddInParameter(command, "product_upload_id", DbType.Int32, entity.ProductUploadId);
			db.AddInParameter(command, "specification_name", DbType.String, entity.SpecificationName);
			db.AddInParameter(command, "specification_value", DbType.String, entity.SpecificationValue);
		}

		/// <summary>
		/// Loads entities by uploaded Product id
		/// </summary>
		/// <param name="uploadedProductId">Uploaded Product Id</param>
		/// <returns>UploadedProductSpecificationCollection object</returns>
		public UploadedProductSpecificationCollection GetUploadedProductSpecificationCollection(int uploadedProductId) {
			Database database = DatabaseFactory.CreateDatabase();
			var command = database.GetStoredProcCommand("adminUploadedProduct_GetUploadedProductSpecListByuploadedProductId");
			database.AddInParameter(command, "uploadedProductId", DbType.Int32, uploadedProductId);

			var uploadedProductSpecCollection = new UploadedProductSpecificationCollection();
			// Disposing the reader closes the connection that ExecuteReader opened, so the
			// collection is filled completely before the method returns.
			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command))) {
				while (reader.Read()) {
					var entity = new UploadProductSpecification();
					this.PopulateEntityFromReader(reader, entity);
					uploadedProductSpecCollection.Add(entity);
				}
			}

			// If the upload has no specifications, this returns an empty collection rather than
			// null.
			return uploadedProductSpecCollection;
		}
	}
}
