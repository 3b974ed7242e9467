/*
 * Two providers numbered 1 and 2. No member has the value 0, so the default value has no name.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum SearchProviderType
    {
        ElasticSearch = 1,
        FulltextSearch = 2,
        
    }
}
