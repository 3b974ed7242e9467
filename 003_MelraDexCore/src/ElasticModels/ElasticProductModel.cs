/*
 * Plain property bag for a product record. It does not derive from BaseElasticModel, so it carries
 * its own ContentId and no SiteId.
 */
namespace MelraDex.Core.ElasticModels
{
    public class ElasticProductModel
    {
        public long ContentId { get; set; }
        public string FixedUrl { get; set; }
        /// <summary>
        /// SearchRank and RankWeight are fractional values, while Rank, Status and
        /// ProductCompleteness are whole numbers.
        /// </summary>
        public double SearchRank { get; set; }
        public long Status { get; set; }
        public long Rank { get; set; }
        public double RankWeight { get; set; }
        public long ProductCompleteness { get; set; }
        public long BusinessValue { get; set; }
        public bool HasImage { get; set; }
        public bool ShowInMatrix { get; set; }
        public bool IsParent { get; set; }
        public string DisplayName { get; set; }
        public string ContentName { get; set; }
        public string ManufacturerName { get; set; }
        public long ManufacturerId { get; set; }
        public double UsdPrice { get; set; }
        public string ProductCatalog { get; set; }
        public long Countries { get; set; }
        public long ProductSearchOptions { get; set; } 
    }
}
