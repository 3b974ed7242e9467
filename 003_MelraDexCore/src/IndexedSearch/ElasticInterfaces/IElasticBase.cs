namespace MelraDex.Core.IndexedSearch.ElasticInterfaces
{
    /// <summary>
    /// Common base of the Elasticsearch contracts of the core (see IElasticQueries).
    /// </summary>
    public interface IElasticBase
    {
    }
}
