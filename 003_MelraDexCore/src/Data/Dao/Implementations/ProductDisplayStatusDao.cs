/*
 * Maps product display status rows to ProductDisplayStatus entities and back, using stored
 * procedures for the insert, update, delete and single-row select that BaseDao drives through the
 * four procedure-name properties. The two populate overrides are the shared translation layer: the
 * list queries and the restore method reuse them, so a new column has to be added to both. Save
 * first flags the owning product's content as modified through the product DAO, and only then
 * hands the entity to the base save. The remaining methods each run one procedure, keyed by
 * product, by site or by the scheduler's last run date.
 */
#region Using Directives

using System;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Dao;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using System.Data;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ProductDisplayStatusDao : BaseDao<ProductDisplayStatus>, IProductDisplayStatusDao 
    {

        #region Overriden Methods


        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteProductDisplayStatus"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddProductDisplayStatus"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateProductDisplayStatus"; }
        }
        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetProductDisplayStatusDetail"; }
        }

        

        /// <summary>
        /// Fills the fields common to all entities through the base call first, then the
        /// display-status columns. Start and end dates are read with the nullable getter, so either
        /// may be null.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ProductDisplayStatus entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ProductId = reader.GetInt32("product_id");
            entity.StartDate = reader.GetNullableDateTime("start_date");
            entity.EndDate = reader.GetNullableDateTime("end_date");
            entity.SearchRank = reader.GetDouble("search_rank");
            // new_rank is read as a nullable int and cast to Rank only when present. A null column
            // leaves NewRank at whatever a new entity already holds, and a value of 2 becomes
            // (Rank)2.
            int? newRank = reader.GetNullableInt32("new_rank");
            if (newRank.HasValue)
            {
                entity.NewRank = (Rank)newRank.Value;
            }
        }

        /// <summary>
        /// Adds the base parameters, then the five display-status values. This one parameter set
        /// feeds the base insert and update and also the restore procedure below.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductDisplayStatus entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "startDate", DbType.DateTime, entity.StartDate);
            db.AddInParameter(command, "endDate", DbType.DateTime, entity.EndDate);
            db.AddInParameter(command, "SearchRank", DbType.Double, entity.SearchRank);
            db.AddInParameter(command, "newRank", DbType.Int32, entity.NewRank);
        }
        /// <summary>
        /// The product's content-modified flag is set to true before the base save runs, and its
        /// outcome does not depend on that save. The update goes through a freshly created product
        /// DAO, which takes the product id in its string form, so 42 is passed as "42".
        /// </summary>
        public override void Save(ProductDisplayStatus entity)
        {
            DaoFactory daoFactory = new DaoFactory();
            daoFactory.CreateDao<IProductDao>().UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);
            base.Save(entity);
        }

        #endregion

        #region Custom Methods

        /// <summary>
        /// Builds one entity per returned row with the shared reader mapping. When no rows come
        /// back it returns an empty collection, not null.
        /// </summary>
        public ProductDisplayStatusCollection GetProductDisplayStatusListByProductId(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetProductDisplayStatusByProductId");
            database.AddInParameter(command, "productId", DbType.Int32, productId);
            ProductDisplayStatusCollection list = new ProductDisplayStatusCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductDisplayStatus entity = new ProductDisplayStatus();
                    PopulateEntityFromReader(reader, entity);
                    list.Add(entity);
                }
            }
            return list;
        }

        /// <summary>
        /// Uses the same row loop as the product query, keyed by site id instead.
        /// </summary>
        public ProductDisplayStatusCollection GetProductDisplayStatusListBySiteId(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_GetProductDisplayStatusBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            ProductDisplayStatusCollection list = new ProductDisplayStatusCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    ProductDisplayStatus entity = new ProductDisplayStatus();
                    PopulateEntityFromReader(reader, entity);
                    list.Add(entity);
                }
            }
            return list;
        }
        /// <summary>
        /// Removes every display status of one product in a single procedure call, without loading
        /// the rows first.
        /// </summary>
        public void DeleteProductDisplayStatusByProductId(int productId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteProductDisplayStatusByProductId");
            database.AddInParameter(command, "productId", DbType.Int32, productId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// This method will set the product's contents modified status to true.
        /// </summary>
        public void UpdateProductContentModified(DateTime? taskLastRunDate)
        {
            // A null run date is sent as DBNull.Value, which is SQL NULL. Any other value is boxed
            // so that both branches of the conditional have type object.
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByProductDisplayStatus");
            database.AddInParameter(command, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? (object)taskLastRunDate.Value : DBNull.Value);
            database.ExecuteNonQuery(command);
        }


        /// <summary>
        /// Restores the given display status.
        /// </summary>
        public void RestoreProductDisaplayStatus(ProductDisplayStatus productDispalyStatus)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminProduct_RestoreProductDisplayStatus");
            // Reuses the shared parameter mapping and then adds include and created. The ordinary
            // save mapping in this class does not send these two fields.
            PopulateParametersFromEntity(db, command, productDispalyStatus);
            db.AddInParameter(command, "include", DbType.Boolean, productDispalyStatus.Include);
            db.AddInParameter(command, "created", DbType.DateTime, productDispalyStatus.Created);
            
            db.ExecuteNonQuery(command);
        }

        #endregion
    }
}
