/*
 * Links one product to one category by their ids and also holds the Product object. ToString
 * prints only the two ids below the base Id.
 */
using System.Text;
using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Products
{
    public class ProductToCategory : DomainEntity
    {
        public int CategoryId { get; set; }
        public int ProductId { get; set; }
        
        public virtual Product Product { get; set; }
        
        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nCategory Id: {0}", CategoryId);
            result.AppendFormat("\nProduct Id: {0}", ProductId);
            return result.ToString();
        }
    }
}
