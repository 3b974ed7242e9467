/*
 * Typed list of ProductCompressionGroupToProduct entities, not itself marked Serializable.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    public class ProductCompressionGroupToProductCollection : EntityCollection<ProductCompressionGroupToProduct>
    {
  
    }
}
