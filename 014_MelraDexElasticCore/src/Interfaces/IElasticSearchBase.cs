namespace MelraDex.Elastic.Core.Interfaces
{
    /// <summary>
    /// Common base of the Elasticsearch indexing and query contracts.
    /// </summary>
    public interface IElasticSearchBase
    {
    }
}
