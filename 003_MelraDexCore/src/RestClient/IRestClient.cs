/*
 * Generic REST calls. Each takes IRestClientSettings for its target and returns a T. Get takes
 * optional string parameters that default to null, and the others take a typed T2 value.
 */
using System.Collections.Generic;

namespace MelraDex.Core.RestClient
{
    public interface IRestClient
    {
        T Get<T>(IRestClientSettings clientSettings, IDictionary<string, string> parameters = null);

        
        T Post<T, T2>(IRestClientSettings clientSettings, T2 parameters);

        T Put<T, T2>(IRestClientSettings clientSettings, T2 parameters);

        T Delete<T, T2>(IRestClientSettings clientSettings, T2 parameters);
    }
}
