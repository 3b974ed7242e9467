#region Using Directives

using System;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

using MelraDex.Core.Caching;
using MelraDex.Core.Interception;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Manage all interactions to the <see cref="Model"/> table.
	/// </summary>
	[Interceptor(typeof (CachingInterceptor))]
	public class ModelDao : BaseDao<Model>, IModelDao
	{
		#region BaseDao Abstract Members

		/// <summary>
		/// Stored procedure for Delete operations.
		/// </summary>
		protected override string DeleteStoredProcedureName => "adminProduct_DeleteModel";

		/// <summary>
		/// Stored procedure for Insert operations.
		/// </summary>
		protected override string InsertStoredProcedureName => "adminProduct_AddModel";

		/// <summary>
		/// Stored procedure for Update operations.
		/// </summary>
		protected override string UpdateStoredProcedureName => "adminProduct_UpdateModel";

		/// <summary>
		/// Stored procedure for Select operations.
		/// </summary>
		protected override string SelectStoredProcedureName => "publicProduct_GetModelDetail";

		/// <summary>
		/// Used to populate <see cref="Model"/> object via values from <see cref="NullableDataReader"/> object.
		/// </summary>
		/// <param name="reader"><see cref="NullableDataReader"/> with values for <see cref="Model"/> object.</param>
		/// <param name="entity"><see cref="Model"/> object to be populated with values from <see cref="NullableDataReader"/>.</param>
		protected override void PopulateEntityFromReader(NullableDataReader reader, Model entity)
		{
			// The base call populates the shared columns before the model-specific ones.
			base.PopulateEntityFromReader(reader, entity);
			entity.Name = reader.GetString("name");
			entity.ProductId = reader.GetInt32("product_id");
			entity.DisplayOrder = reader.GetInt32("display_order");
			entity.CatalogNumber = reader.GetString("catalog_number");
		}

		/// <summary>
		/// Used to populate <see cref="DbCommand"/> object with values from <see cref="Model"/> object.
		/// </summary>
		/// <param name="db"><see cref="Database"/> to be used to operation.</param>
		/// <param name="command"><see cref="DbCommand"/> to be used to operation.</param>
		/// <param name="entity"><see cref="Model"/> object with values for <see cref="DbCommand"/> object.</param>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Model entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "name", DbType.String, entity.Name);
			db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
			db.AddInParameter(command, "displayOrder", DbType.Int32, entity.DisplayOrder);
			db.AddInParameter(command, "catalogNumber", DbType.String, entity.CatalogNumber);
		}

		/// <summary>
		/// Marks the product content of the model as modified and saves the model data.
		/// </summary>
		/// <param name="entity">The Model to save.</param>
		public override void Save(Model entity)
		{
			// Each save builds its own factory and product DAO rather than sharing them.
			DaoFactory factory = new DaoFactory();
			var productDao = factory.CreateDao<IProductDao>();
			// The product is flagged as modified before the model is written; if the save then
			// fails, the flag stays set.
			productDao.UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);
			base.Save(entity);
		}

		#endregion

		#region IModelDao Members

		/// <summary>
		/// Gets collection of <see cref="Model"/> by <see cref="Product"/> Id.
		/// </summary>
		/// <param name="productId">Product id to get Models for.</param>
		/// <returns>Collection of <see cref="Model"/>.</returns>
		public ModelCollection GetModelsByProductId(int productId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminProduct_GetModelByProductIdList");
			database.AddInParameter(dbCommand, "productId", DbType.Int32, productId);

			var models = new ModelCollection();

			using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Model model = new Model();
					PopulateEntityFromReader(reader, model);
					models.Add(model);
				}
			}

			return models;
		}

		/// <summary>
		/// Gets the Model count of a product.
		/// </summary>
		/// <param name="productId">Product Id whose Model count to fetch.</param>
		/// <returns>Count.</returns>
		public int GetModelCountByProductId(int productId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand =
				database.GetStoredProcCommand("publicProduct_GetModelCountByProductId");
			database.AddInParameter(dbCommand, "productId", DbType.Int32, productId);
			// The direct cast requires the procedure to return a non-null int; a null or other
			// numeric type throws an invalid cast.
			return (int) database.ExecuteScalar(dbCommand);
		}

		/// <summary>
		/// Gets the largest display order of model in product for provided product.
		/// </summary>
		/// <param name="productId">Product id of the product whose maximum display order to fetch.</param>
		/// <returns>Integer with the largest display order in the product.</returns>
		public int GetModelMaxDisplayOrderByProductId(int productId)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand =
				database.GetStoredProcCommand("adminProduct_GetModelMaxDisplayOrderByProductId");
			database.AddInParameter(dbCommand, "productId", DbType.Int32, productId);
			// With no models, the procedure must still return an int such as zero, or the cast
			// fails.
			return (int) database.ExecuteScalar(dbCommand);
		}


		/// <summary>
		/// Updates the content modified flag of products whose models were modified.
		/// </summary>
		/// <param name="taskLastRunDate">Last time the task was run.</param>
		public void UpdateProductContentModified(DateTime? taskLastRunDate)
		{
			Database database = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = database.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByModel");
			// A null date is sent as DBNull so the procedure can tell that the task has never run.
			database.AddInParameter(dbCommand, "taskLastRunDate", DbType.DateTime,
			                        taskLastRunDate.HasValue ? (object) taskLastRunDate.Value : DBNull.Value);
			database.ExecuteNonQuery(dbCommand);
		}

		#endregion
	}
}
