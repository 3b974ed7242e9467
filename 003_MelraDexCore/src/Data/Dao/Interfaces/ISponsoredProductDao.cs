using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Data Access Layer for sponsored product.
    /// </summary>
    public interface ISponsoredProductDao : IDao<SponsoredProduct>
    {
        /// <summary>
        /// Sponsored product bulk insert.
        /// </summary>
        /// <param name="sponsoredProduct"></param>
        void SponsoredProductInsert(List<SponsoredProduct> sponsoredProduct);

        /// <summary>
        /// Gets the sponsored product list.
        /// </summary>
        SponsoredProductCollection GetSponsoredProductListForFile(string fileName);
        
        /// <summary>
        /// Removes the display statuses.
        /// </summary>
        void RemoveFutureDisplayStatuses(string fileName);

        /// <summary>
        /// Updates the conflicting display statuses.
        /// </summary>
        void UpdateConflictingDisplayStatuses(string fileName);


        /// <summary>
        /// Inserts the display statuses.
        /// </summary>
        void InsertDisplayStatuses(string fileName);

        /// <summary>
        /// Updateds the vendor current promotion and demotion value for re active products..
        /// </summary>
        void UpdatedFeaturedPromtionAndDemotion(string fileName);


        /// <summary>
        /// Closes the product display statuses of the vendor.
        /// </summary>
        void CloseProductDisplayStatuses(int vendorId);

        /// <summary>
        /// Populates the external duplicates.
        /// </summary>
        void PopulateExternalDuplicates(string fileName);

        /// <summary>
        /// Populates the ignored products.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        void PopulateIgnoredProducts(string fileName);
        
        
        /// <summary>
        /// Removes all future display Statuses for the given vendor information.
        /// </summary>
        void RemoveAllFutureDisplayStatuses(int vendorId);

        /// <summary>
        /// Removes the records specific to file name.
        /// </summary>
        void RemoveRecordsSpecificToFileName(string fileName);

        /// <summary>
        /// Checks the catalog number with vendor.
        /// </summary>
        /// <param name="vendorId">The vendor id.</param>
        /// <param name="catalogNumber">The catalog number.</param>
        /// <returns></returns>
        int CheckCatalogNumberWithVendor(int vendorId, string catalogNumber);

        /// <summary>
        /// Gets the sponsored bulk update summary information.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="vendorId">The vendor id.</param>
        /// <returns></returns>
        SponsoredProductBulkUpdateSummery GetSponsoredBulkUpdateSummaryInfo(string name, int vendorId);

        /// <summary>
        /// Updates the empty catalog numbers.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        void UpdateEmptyCatalogNumbers(string fileName);
    }
}
