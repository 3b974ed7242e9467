/*
 * A named URL record whose ProductToUrls collection lists the product links that point to it.
 * ToString prints the name and address but not those links.
 */
using System.Text;
using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Products
{
    public class Url : DomainEntity
    {
        public string UrlName { get; set; }
        public string ProductUrl { get; set; }

        public virtual EntityCollection<ProductToUrl> ProductToUrls { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nName: {0}", UrlName);
            result.AppendFormat("\nUrl: {0}", ProductUrl);
            return result.ToString();
        }
    }
}
