/*
 * Endpoint settings. ApiHeaders is get-only, so callers change its contents rather than replace
 * it.
 */
using System.Collections.Generic;

namespace MelraDex.Core.RestClient
{
    public interface IRestClientSettings
    {
        string BaseUrl { get; set; }

        string Resource { get; set; }

        IDictionary<string, string> ApiHeaders { get; }
    }
}
