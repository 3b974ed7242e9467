/*
 * Links a ProductCompressionGroup to a product, which is carried both as a ProductId and as a
 * Product entity.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CompressionGroupInformation
    {
        public ProductCompressionGroup CompressionGroup { get; set; }
        public int ProductId { get; set; }
        public Product Product { get; set; }
    }
}
