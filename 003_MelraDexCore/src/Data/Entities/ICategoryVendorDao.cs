/*
 * Extends IDao<CategoryVendor> with reads of category–vendor links by category id, by vendor id,
 * by one category and vendor pair, or by a string of vendor ids, and a delete by site id that
 * carries a ClearCache(false) attribute.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Entities
{
    public interface ICategoryVendorDao : IDao<CategoryVendor>
    {
        CategoryVendorCollection GetCategoryVendorsByCategoryId(int categoryId);
        CategoryVendorCollection GetCategoryVendorsByVendorId(int vendorId);
        CategoryVendor GetCategoryVendor(int categoryId, int vendorId);
        [ClearCache(false)]
        void DeleteCategoryVendors(int siteId);
        CategoryVendorCollection GetCategoryVendorsByVendorIds(string vendorIds);
    }
}
