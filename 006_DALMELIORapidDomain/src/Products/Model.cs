/*
 * A product model row with its own nullable ModelId apart from the base Id, a parent product name,
 * display order, catalog number, task and row status. ToString prints each field on its own line
 * after the base Id.
 */
using System.Text;
using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Products
{
    public class Model : DomainEntity
    {
        public int? ModelId { get; set; }
        public string ModelName { get; set; }
        public string ParentProductName { get; set; }
        public int DisplayOrder { get; set; }
        public string CatelogNumber { get; set; }
        public int TaskId { get; set; }
        public int RowStatus { get; set; }
        /// <summary>
        /// Enabled is the one field that ToString does not print.
        /// </summary>
        public bool Enabled { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nModel Id: {0}", ModelId);
            result.AppendFormat("\nModel Name: {0}", ModelName);
            result.AppendFormat("\nParent Product Name: {0}", ParentProductName);
            result.AppendFormat("\nDisplay Order: {0}", DisplayOrder);
            // The label text is printed exactly as written here.
            result.AppendFormat("\nCateglog Number: {0}", CatelogNumber);
            result.AppendFormat("\nTask Id: {0}", TaskId);
            result.AppendFormat("\nRow Status: {0}", RowStatus);
            return result.ToString();
        }
    }
}
