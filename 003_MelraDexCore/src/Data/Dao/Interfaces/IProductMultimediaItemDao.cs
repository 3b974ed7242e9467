/*
 * Reads a product's multimedia items, deletes them by site id, and updates content-modified flags
 * from a last run date that may be null.
 */
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IProductMultimediaItemDao : IDao<Entities.ProductMultimediaItem>
    {
        Collections.ProductMultimediaItemCollection GetProductMultimediaItems(int productId);

        void DeleteProductMultimediaItems(int siteId);
        void UpdateProductContentModified(DateTime? taskLastRunDate);
    }
}
