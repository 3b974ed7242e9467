using System.Collections.Generic;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services.Interfaces
{
    /// <summary>
    /// Sponsored product bulk update contract. Most steps are keyed by the uploaded file name, so
    /// every step for one upload must pass the same name.
    /// </summary>
    public interface ISponsoredProductBulkUpdateService
    {
        /// <summary>
        /// Insert to sponsored product table with batches
        /// </summary>
        /// <param name="productList"></param>
        /// <returns></returns>
        void SponsoredProductBulkUpdateInsert(List<SponsoredProduct> productList);

        /// <summary>
        /// Additive update for additive update tool.
        /// </summary>
        /// <param name="fileName"></param>
        void AdditiveDataUpdate(string fileName);

        /// <summary>
        /// Complete update for complete update tool.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="vendorId"></param>
        void CompleteDataUpdate(string fileName, int vendorId);

        /// <summary>
        /// Read the External Duplicates for the current file and put that data to 
        /// SponsoredProductBulkUpdateReport table.
        /// </summary>
        /// <param name="fileName"></param>
        void PopulateExternalDuplicates(string fileName);

        /// <summary>
        /// Read the irrelevent data from SponsoredProductExcel table and put it
        /// to SponsoredProductBulkUpdateReport table.
        /// </summary>
        /// <param name="fileName"></param>
        void PopulateIgnoredProducts(string fileName);

        /// <summary>
        /// The output is written in the given ExcelFormat, and the file name is passed in by the
        /// caller.
        /// </summary>
        string CreateProductExcel(SponsoredProductCollection collection, ExcelFormat excelFormat, string fileName);

        /// <summary>
        /// Remove all the SponsoredProductExcel , SponsoredProductWithBadData and 
        /// SponsoredProductBulkUpdateReport records for the given file name.
        /// </summary>
        /// <param name="fileName"></param>
        void RemoveRecordsSpecificToFileName(string fileName);

        /// <summary>
        /// Checks one catalog number against one vendor and returns an int, not a bool.
        /// </summary>
        int CheckCatalogNumberWithVendor(int vendorId, string catalogNumber);

        /// <summary>
        /// The summary is keyed by a name and a vendor id together.
        /// </summary>
        SponsoredProductBulkUpdateSummery GetSponsoredBulkUpdateSummaryInfo(string name, int vendorId);

        /// <summary>
        /// Acts only on rows belonging to the given file name.
        /// </summary>
        void UpdateEmptyCatalogNumbers(string fileName);
    }
}
