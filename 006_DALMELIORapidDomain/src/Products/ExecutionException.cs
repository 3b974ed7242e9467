/*
 * A stored entity, not a thrown exception, that keeps exception text against a product, linked by
 * both ProductId and a Product reference. ToString adds the id and the text below the base Id
 * line.
 */
using System;
using System.Text;

namespace DALMELIO.Rapid.Domain.Products
{
    public class ExecutionException : Common.DomainEntity
    {
        public string Exception { get; set; }

        public int ProductId { get; set; }

        public Product Product { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nProduct Id: {0}", ProductId);
            result.AppendFormat("\nException: {0}", Exception);

            return result.ToString();
        }
    }
}
