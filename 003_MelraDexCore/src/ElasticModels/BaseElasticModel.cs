/*
 * Holds the SiteId and ContentId that the forum and vendor models inherit.
 */
namespace MelraDex.Core.ElasticModels
{
    public class BaseElasticModel
    {
        public long SiteId { get; set; }
        public long ContentId { get; set; }
    }
}
