/*
 * Link entity adding a product to a product compression group, with a ToString that appends both
 * ids, each after a line feed, to the base class text.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ProductCompressionGroupToProduct : EntityBase
    {
        public int ProductCompressionGroupId { get; set; }
        public int ProductId { get; set; }

        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nProductCompressionGroupId = {0}", ProductCompressionGroupId);
            str.AppendFormat("\nProductId = {0}", ProductId);
            return str.ToString();
        }
    }
}
