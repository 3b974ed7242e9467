using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
   /// <summary>
   /// Data Access Layer for vendor currency locations; the batch read and status update together
   /// drive a changed-record processing loop.
   /// </summary>
   public interface IVendorCurrencyLocationDao : IDao<VendorCurrencyLocation>
   {
       /// <summary>
       /// Returns all currency locations of one vendor.
       /// </summary>
       VendorCurrencyLocationCollection GetVendorCurrencyLocationsByVendorId(int vendorId);

       /// <summary>
       /// Deletes the Vendor CurrencyLocation by site id.
       /// </summary>
       /// <param name="siteId">The site id.</param>
       [ClearCache(false)]
       void DeleteVendorCurrencyLocationBySiteId(int siteId); 
       
       /// <summary>
       /// Gets the updated vendor currency locations.
       /// </summary>
       /// <param name="batchSize">Size of the batch.</param>
       /// <returns></returns>
       VendorCurrencyLocationCollection GetUpdatedVendorCurrencyLocations(int batchSize);

       /// <summary>
       /// Updates the modified status of vendor currency locations.
       /// </summary>
       /// <param name="vendorCurrencyLocationIds">The vendor currency location ids.</param>
       /// <param name="contentModified">if set to <c>true</c> [content modified].</param>
       void UpdateModifiedStatusOfVendorCurrencyLocations(string vendorCurrencyLocationIds, bool contentModified);
   }
}
