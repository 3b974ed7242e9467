/*
 * One search call taking indexes, a from offset, a size and a query string, and returning a
 * string.
 */
namespace MelraDex.Core.IndexedSearch.ElasticInterfaces
{
    public interface IElasticQueries : IElasticBase
    {
        string ExecuteSearch(string indexes,int fromParam,int sizeParam, string queryString);
    }
}
