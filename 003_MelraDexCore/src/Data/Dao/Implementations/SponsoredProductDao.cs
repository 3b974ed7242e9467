/*
 * Writes and processes sponsored-product rows through stored procedures, building one command per
 * call on the default database returned by the Enterprise Library DatabaseFactory. Uploaded items
 * are inserted with their source file name, and most other methods take that same file name. This
 * lets each procedure read back, summarize, deduplicate or adjust the rows of one upload. A few
 * methods take a vendor id instead and act on that vendor's display statuses. Rows read back
 * become SponsoredProduct entities through PopulateEntityFromReader.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Overrides the four procedure-name properties that BaseDao requires, and adds public methods
    /// for work scoped to a file or to a vendor.
    /// </summary>
    public class SponsoredProductDao: BaseDao<SponsoredProduct>, ISponsoredProductDao
    {
        #region Abstract Properties
        protected override string DeleteStoredProcedureName
        {
            get { return "AdminProduct_DeleteSponsoredProductById"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "AdminProduct_AddSponsoredProduct"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "AdminProduct_GetSponsoredProductDetailByProductId"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "AdminProduct_UpdateSponsoredProduct"; }
        }
        #endregion

        #region public methods

        /// <summary>
        /// Inserts each item with its own command and database round trip, in list order. No
        /// transaction is opened here, so if one item throws, the loop stops and the items before
        /// it have already been executed. An empty list makes no database call.
        /// </summary>
        public void SponsoredProductInsert(List<SponsoredProduct> sponsoredProduct)
        {
            foreach (SponsoredProduct item in sponsoredProduct)
            {
                // A new Database object is obtained from the factory for every item, inside the
                // loop.
                Database database = DatabaseFactory.CreateDatabase();
                DbCommand command = database.GetStoredProcCommand(InsertStoredProcedureName);
                
                // The source file name stored with each row is the key that the file-scoped
                // methods below pass as fileName or sourceFileName.
                database.AddInParameter(command, "sourceFileName", DbType.String, item.SourceFileName);
                database.AddInParameter(command, "productId", DbType.Int32, item.ProductId);
                database.AddInParameter(command, "catalogNumber", DbType.String, item.CatalogNumber);
                database.AddInParameter(command, "featuredStatus", DbType.Int32, item.FeaturedStatus);
                database.AddInParameter(command, "searchRank", DbType.Double, item.SearchRank);
                database.AddInParameter(command, "startDate", DbType.DateTime, item.StartDate.ToString());
                database.AddInParameter(command, "endDate", DbType.DateTime, item.EndDate.ToString());
                database.AddInParameter(command, "vendorId", DbType.Int32, item.VendorId);
                database.ExecuteNonQuery(command);
            }
            
        }

        /// <summary>
        /// Returns every row the procedure yields for the file, each mapped through
        /// PopulateEntityFromReader, or an empty collection when nothing matches.
        /// </summary>
        public SponsoredProductCollection GetSponsoredProductListForFile(string fileName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("AdminProduct_GetSponsoredProductListForFile");
            database.AddInParameter(command, "fileName", DbType.String, fileName);
            command.CommandTimeout = 150;
            
            SponsoredProductCollection items = new SponsoredProductCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    SponsoredProduct item = new SponsoredProduct();
                    PopulateEntityFromReader(reader, item);
                    items.Add(item);
                }
            }
            return items;
        }

        #endregion

        #region Protected overriden methods

        /// <summary>
        /// Maps one row. Unlike the other DAOs here, it calls the base mapping last, so if the base
        /// assigns any of these properties, the base values are the ones kept.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, SponsoredProduct entity)
        {
            entity.ProductId = reader.GetInt32("product_id");
            entity.CatalogNumber = reader.GetString("catalog_number");

            entity.FeaturedStatus = reader.GetInt32("featured_status");
            // A null read gives rank 0. Otherwise the value's text form is parsed, so a stored 2.5
            // becomes "2.5" and then 2.5.
            entity.SearchRank = (reader["search_rank"] == null) ? 0 : double.Parse(reader["search_rank"].ToString());
            
            entity.StartDate = reader.GetDateTime("start_date");
            entity.EndDate = reader.GetDateTime("end_date");
            // ProcessStatus is only read here; SponsoredProductInsert sends no matching parameter,
            // so the value reaches the entity only from the row.
            entity.ProcessStatus = reader.GetString("process_status");
            base.PopulateEntityFromReader(reader,entity);
        }
        #endregion

        /// <summary>
        /// Like the other file-scoped commands below, this passes only the file name and reads
        /// nothing back. Which rows change is decided entirely by the procedure.
        /// </summary>
        public void RemoveFutureDisplayStatuses(string fileName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_RemoveFutureDisplayStatuses");
            database.AddInParameter(command, "fileName", DbType.String, fileName);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Passes the upload's file name as the only input and reads no result.
        /// </summary>
        public void UpdateConflictingDisplayStatuses(string fileName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("AdminProduct_UpdateConflictingDisplayStatuses");
            database.AddInParameter(command, "fileName", DbType.String, fileName);
            database.ExecuteNonQuery(command);
        }


        /// <summary>
        /// Passes the upload's file name as the only input and reads no result.
        /// </summary>
        public void InsertDisplayStatuses(string fileName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("AdminProduct_InsertDisplayStatuses");
            database.AddInParameter(command, "fileName", DbType.String, fileName);
            database.ExecuteNonQuery(command);
        }


        /// <summary>
        /// Passes the upload's file name as the only input and reads no result.
        /// </summary>
        public void UpdatedFeaturedPromtionAndDemotion(string fileName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("AdminProduct_UpdateFeaturedPromtionAndDemotion");
            database.AddInParameter(command, "fileName", DbType.String, fileName);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Acts on the display statuses of one vendor rather than on one upload file.
        /// </summary>
        public void CloseProductDisplayStatuses(int vendorId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("AdminProduct_CloseProductDisplayStatuses");
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// File-scoped like the others; any duplicate detection is done inside the procedure.
        /// </summary>
        public void PopulateExternalDuplicates(string fileName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_SponsoredProductUploadPopulateExternalDuplicates");
            database.AddInParameter(command, "fileName", DbType.String, fileName);
            database.ExecuteNonQuery(command);
        }
        /// <summary>
        /// File-scoped; the procedure decides which products of the upload count as ignored.
        /// </summary>
        public void PopulateIgnoredProducts(string fileName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_SponsoredProductPopulateIgnoredProducts");
            database.AddInParameter(command, "fileName", DbType.String, fileName);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Vendor-scoped like CloseProductDisplayStatuses; no file name narrows it.
        /// </summary>
        public void RemoveAllFutureDisplayStatuses(int vendorId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_RemoveAllFutureDisplayStatuses");
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Sends the file name under the parameter name sourceFileName, the same name
        /// SponsoredProductInsert uses when tagging each row.
        /// </summary>
        public void RemoveRecordsSpecificToFileName(string fileName)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_DeleteProductsByFileName");
            database.AddInParameter(command, "sourceFileName", DbType.String, fileName);
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Returns the integer in the CatalogNumber column of the last row read, or 0 when the
        /// procedure yields no rows. For rows holding 1 and then 3, the result is 3.
        /// </summary>
        public int CheckCatalogNumberWithVendor(int vendorId, string catalogNumber)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("adminProduct_CheckCatalogNumberStatus ");
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId); 
            database.AddInParameter(command, "catalogNumber", DbType.String, catalogNumber); 
            int status = 0;
            command.CommandTimeout = 150;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    status = reader.GetInt32("CatalogNumber");
                }
            }

            return status;
        }

        /// <summary>
        /// Reads only the first row into the five counts. With no rows, the newly constructed
        /// summary is returned holding whatever values its constructor set.
        /// </summary>
        public SponsoredProductBulkUpdateSummery GetSponsoredBulkUpdateSummaryInfo(string fileName, int vendorId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("AdminProduct_GetSponsoredBulkUpdateSummaryInfo");
            database.AddInParameter(command, "fileName", DbType.String, fileName);
            database.AddInParameter(command, "vendorId", DbType.Int32, vendorId);
            SponsoredProductBulkUpdateSummery item = new SponsoredProductBulkUpdateSummery();
            command.CommandTimeout = 150;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    item.ProductsFound = reader.GetInt32("products_found");
                    item.CurrentlyFeatured = reader.GetInt32("currently_featured");
                    item.DisabledProducts = reader.GetInt32("disabled_products");
                    item.InternalDuplicates = reader.GetInt32("internal_duplicates");
                    item.ExternalDuplicates = reader.GetInt32("external_duplicates");
                }
            }
            return item;
        }


        /// <summary>
        /// Runs a file-scoped procedure whose name carries the dbo schema prefix, unlike the other
        /// procedure names in this class.
        /// </summary>
        public void UpdateEmptyCatalogNumbers(string fileName)
        { 
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand command = database.GetStoredProcCommand("dbo.AdminProduct_UpdateCatalogNumber");
            database.AddInParameter(command, "fileName", DbType.String, fileName);
            database.ExecuteNonQuery(command);
        }
    }
}
