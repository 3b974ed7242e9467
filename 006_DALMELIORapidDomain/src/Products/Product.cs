/*
 * The central product entity: identity and vendor, site and task links, ranking and status values,
 * optional parent links, and child collections of prices, category links, URL links, compression
 * group links and execution exceptions. ToString prints the scalar fields and the counts of three
 * of those collections. The file also declares two small enums for item type and item status.
 */
using System;
using System.Text;
using DALMELIO.Rapid.Domain.Common;

namespace DALMELIO.Rapid.Domain.Products
{
    public class Product : DomainEntity
    {
        /// <summary>
        /// A nullable ProductId kept apart from the inherited Id.
        /// </summary>
        public int? ProductId { get; set; }
        public int VendorId { get; set; }
        public int SiteId { get; set; }
        public string ProductName { get; set; }
        public int Rank { get; set; }
        public bool HasImage { get; set; }
        public string CatalogNumber { get; set; }
        public bool Enabled { get; set; }
        public int ProductType { get; set; }
        public int Status { get; set; }
        public int RowStatus { get; set; }
        public int SourceRowId { get; set; }
        public string ParentProductName { get; set; }
        public int? VendorBucketId { get; set; }
        public int TaskId { get; set; }
        public int SearchRank { get; set; }
        public int? ParentProductId { get; set; }
        /// <summary>
        /// ParentProductId and ParentRowId may be null, while ParentProductName is an ordinary
        /// string.
        /// </summary>
        public int? ParentRowId { get; set; }

        /// <summary>
        /// The child collections are not created here and may be null until something assigns them.
        /// </summary>
        public virtual EntityCollection<Price> Prices { get; set; }
        public virtual EntityCollection<ProductToCategory> Categories { get; set; }
        public virtual EntityCollection<ProductToUrl> ProductUrls { get; set; }
        /// <summary>
        /// CompressionGroups and ExecutionException are not included in ToString.
        /// </summary>
        public virtual EntityCollection<ProductToCompressionGroup> CompressionGroups { get; set; }
        public virtual EntityCollection<ExecutionException> ExecutionException { get; set; }

        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nProduct Id: {0}", ProductId);
            result.AppendFormat("\nVendor Id: {0}", VendorId);
            result.AppendFormat("\nSite Id: {0}", SiteId);
            result.AppendFormat("\nProduct Name: {0}", ProductName);
            result.AppendFormat("\nRank: {0}", Rank);
            result.AppendFormat("\nHas Image: {0}", HasImage);
            result.AppendFormat("\nCatalog Number: {0}", CatalogNumber);
            result.AppendFormat("\nEnabled: {0}", Enabled);
            result.AppendFormat("\nProduct Type: {0}", ProductType);
            result.AppendFormat("\nStatus: {0}", Status);
            result.AppendFormat("\nRow Status: {0}", RowStatus);
            result.AppendFormat("\nSource Row Id: {0}", SourceRowId);
            result.AppendFormat("\nParent Product Name: {0}", ParentProductName);
            result.AppendFormat("\nParent Product Id: {0}", ParentProductId);
            result.AppendFormat("\nVendor Bucket Id: {0}", VendorBucketId);
            result.AppendFormat("\nTask Id: {0}", TaskId);
            result.AppendFormat("\nSearch Rank: {0}", SearchRank);
            // A null collection prints as zero: with Prices unset this line reads "Prices: 0"
            // instead of throwing.
            result.AppendFormat("\nPrices: {0}", Prices != null ? Prices.Count : 0);
            result.AppendFormat("\nCategories: {0}", Categories != null ? Categories.Count : 0);
            result.AppendFormat("\nUrls: {0}", ProductUrls != null ? ProductUrls.Count : 0);
            return result.ToString();
        }
    }

    /// <summary>
    /// Numbering starts at 1, so default(ItemType) is 0 and matches no named member.
    /// </summary>
    public enum ItemType
    {
        Product = 1,
        Service = 2,
        Model = 3
    }

    /// <summary>
    /// None is 0, so it is the default value of an ItemStatus.
    /// </summary>
    public enum ItemStatus
    {
        None = 0,
        New = 1,
        Featured = 2
    }
}
