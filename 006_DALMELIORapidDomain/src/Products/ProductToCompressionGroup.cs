/*
 * A serializable link between a product and a compression group, holding both ids and the Product
 * object. ToString prints the two ids but not the object.
 */
using System;
using System.Text;
using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Products
{
    [Serializable]
    public class ProductToCompressionGroup : DomainEntity
    {
        public int ProductId { get; set; }
        public int CompressionGroupId { get; set; }

        public virtual Product Product { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nProduct Id: {0}", ProductId);
            result.AppendFormat("\nCompression Group Id: {0}", CompressionGroupId);
            
            return result.ToString();
        }
    }
}
