/*
 * A specification value of some specification type, attached to a content id and tagged with an
 * item type.
 */
using System;
using System.Text;
using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Products
{
    public class Specification : DomainEntity
    {
        public int ContentId { get; set; }
        public int SpecificationTypeId { get; set; }
        public string SpecificationValue { get; set; }
        /// <summary>
        /// ItemType is stored as a plain int and is not printed by ToString.
        /// </summary>
        public int ItemType { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nContent Id: {0}", ContentId);
            result.AppendFormat("\nSpecification Type Id: {0}", SpecificationTypeId);
            result.AppendFormat("\nSpecification Value: {0}", SpecificationValue);
            return result.ToString();
        }
    }
}
