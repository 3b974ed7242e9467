/*
 * Maps VendorParameter entities to stored procedures: the four procedure-name overrides give
 * BaseDao its insert, select, update and delete procedures, and the two Populate overrides move
 * vendor_id, parameter_type_id and vendor_parameter_value between rows and commands. Each lookup
 * method follows one pattern: create the default database, build a stored-procedure command, add
 * input parameters, then read rows through a NullableDataReader that is disposed when reading
 * ends. List lookups return an empty collection when nothing matches, and single lookups return
 * null.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{

    [Interceptor(typeof(CachingInterceptor))]
    public sealed class VendorParameterDao : BaseDao<VendorParameter>, IVendorParameterDao
    {

        #region BaseDao Overrides

        /// <summary>
        /// These fixed names are what BaseDao calls; renaming a procedure in the database means
        /// changing the matching property here.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminProduct_AddVendorParameter"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicProduct_GetVendorParameterDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminProduct_UpdateVendorParameter"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminProduct_DeleteVendorParameter"; }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Used by every lookup below, so each procedure they call has to return vendor_id,
        /// parameter_type_id and vendor_parameter_value; the base mapping runs first.
        /// parameter_type_id is cast straight to ParameterType, so an id with no enum member still
        /// becomes a value of that number.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, VendorParameter entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.VendorId = reader.GetInt32("vendor_id");
            entity.ParameterType = (ParameterType)reader.GetInt32("parameter_type_id");
            entity.ParameterValue = reader.GetString("vendor_parameter_value");
        }

        /// <summary>
        /// Adds the three vendor-specific inputs after the base parameters; the ParameterType value
        /// is sent as a 32-bit integer.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, VendorParameter entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "vendorId", DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, entity.ParameterType);
            db.AddInParameter(command, "vendorParameterValue", DbType.String, entity.ParameterValue);
        }

        #endregion

        #region IVendorParameterDao Implementation

        /// <summary>
        /// Reads every row for one vendor into a new collection; a vendor with no parameters gives
        /// an empty collection, not null.
        /// </summary>
        public VendorParameterCollection GetVendorParametersByVendorId(int vendorId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicProduct_GetVendorParametersByVendorIdList");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);

            var collection = new VendorParameterCollection();

            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new VendorParameter();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// One procedure call removes parameters by site id; the affected-row count from
        /// ExecuteNonQuery is discarded.
        /// </summary>
        public void DeleteVendorParameters(int siteId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("adminProduct_DeleteVendorParameterBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// The enum is cast to int for parameterTypeId. Only the first row is read, so any further
        /// rows are ignored, and no row yields null, which callers must check.
        /// </summary>
        public VendorParameter GetVendorParameterByVendorIdParameterType(int vendorId, ParameterType parameterType)
        {
            var db = DatabaseFactory.CreateDatabase();
            var command = db.GetStoredProcCommand("publicProduct_GetVendorParameterByVendorIdParameterTypeIdDetail");
            db.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int)parameterType);

            VendorParameter entity = null;
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    entity = new VendorParameter();
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }

        /// <summary>
        /// Gets the parameters for a parameter type
        /// </summary>
        /// <param name="parameterType">Type of Parameter</param>
        /// <returns>List of Vendor Parameters</returns>
        public VendorParameterCollection GetVendorParameterByParameterType(ParameterType parameterType)
        {
            // No vendor filter is passed, so the collection holds every row the procedure returns
            // for the type, empty when there are none.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetVendorParameterByParameterTypeIdList");
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int)parameterType);
            VendorParameterCollection collection = new VendorParameterCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new VendorParameter();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Gets the parameters for the passed list of vendor id's
        /// </summary>
        /// <param name="vendorIds">CSV List of Vendors ID's</param>
        /// <returns>List of Vendor Parameters</returns>
        public VendorParameterCollection GetVendorParameters(string vendorIds)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetVendorParameterByVendorIdsList");
            // The CSV text is passed unchanged as one string parameter, so its format is whatever
            // the procedure parses, and an empty string is sent as-is.
            db.AddInParameter(command, "vendorIds", DbType.String, vendorIds);
            VendorParameterCollection collection = new VendorParameterCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new VendorParameter();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Gets the parameters for a parameter type and product list
        /// </summary>
        /// <param name="productListCsv">CSV List of Product ID's</param>
        /// <param name="parameterType">Parameter Type</param>
        /// <returns>List of Vendor Parameters</returns>
        public VendorParameterCollection GetVendorParametersForProductList(string productListCsv, ParameterType parameterType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetVendorParametersForProductList");
            // Both the product id CSV and the type go to one procedure; the rows come back through
            // the shared mapping, one entity per row.
            db.AddInParameter(command, "productListCSV", DbType.String, productListCsv);
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int)parameterType);
            VendorParameterCollection collection = new VendorParameterCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new VendorParameter();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Gets the vendor tracking scripts for products
        /// </summary>
        /// <param name="productIdListCsv">CSV List of product Ids</param>
        /// <returns>List of Vendor Parameters</returns>
        public VendorParameterCollection GetVendorTrackingScriptsForProducts(string productIdListCsv)
        {
            // The tracking-script rows are read with the same VendorParameter mapping, so this
            // procedure must return the same three columns as the others.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetVendorTrackingScriptsForProducts");
            db.AddInParameter(command, "productIdListCSV", DbType.String, productIdListCsv);
            VendorParameterCollection collection = new VendorParameterCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new VendorParameter();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Gets the vendor tracking scripts for a category
        /// </summary>
        /// <param name="categoryId">ID of a Category</param>
        /// <returns>List of Vendor Parameters</returns>
        public VendorParameterCollection GetVendorTrackingScriptsForCategory(int categoryId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // One category id selects the rows; a category with none gives an empty collection.
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetVendorTrackingScriptsForCategory");
            db.AddInParameter(command, "categoryId", DbType.String, categoryId);
            VendorParameterCollection collection = new VendorParameterCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new VendorParameter();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        /// <summary>
        /// Gets the vendor tracking script for a model
        /// </summary>
        /// <param name="modelId">ID of a Model</param>
        /// <returns>List of Vendor Parameters</returns>
        public VendorParameterCollection GetVendorTrackingScriptsForModel(int modelId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            // One model id selects the rows; a model with none gives an empty collection.
            DbCommand command = db.GetStoredProcCommand("publicProduct_GetVendorTrackingScriptsForModel");
            db.AddInParameter(command, "modelId", DbType.Int32, modelId);
            VendorParameterCollection collection = new VendorParameterCollection();
            using (var reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var entity = new VendorParameter();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }

        #endregion
    }
}
