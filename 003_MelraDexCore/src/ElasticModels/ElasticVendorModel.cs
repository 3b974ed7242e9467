/*
 * Adds only a fixed URL and a display name to the inherited SiteId and ContentId.
 */
namespace MelraDex.Core.ElasticModels
{
    public class ElasticVendorModel : BaseElasticModel
    {
        public string FixedUrl { get; set; }
        public string DisplayName { get; set; }
    }
}
