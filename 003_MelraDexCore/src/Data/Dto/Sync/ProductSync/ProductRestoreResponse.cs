/*
 * Carries a list of ProductSyncDto objects, each a product with its child rows.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductRestoreResponse
    {
        public List<ProductSyncDto> Products { get; set; }
    }
}
