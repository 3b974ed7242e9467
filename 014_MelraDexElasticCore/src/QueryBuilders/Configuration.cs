/*
 * Reads the search server address and port from the application's appSettings. The address is
 * returned exactly as stored, and the port falls back to 9500 when its setting is missing or not
 * an integer.
 */
#region

using System;
using System.Configuration;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders
{
    internal static class Configuration
    {
        internal static string GetElasticSearchServerAddress()
        {
            return ConfigurationManager.AppSettings["MelraDex.ElasticSearch.SearchProvider.ServerAddress"];
        }

        internal static int GetElasticSearchServerPort()
        {
            var port = 9500;
            int configuredPort;
            // The indexer returns null for a missing key, and TryParse then fails, so a setting of
            // "abc" or no setting at all yields 9500, while "9200" yields 9200.
            if (Int32.TryParse(ConfigurationManager.AppSettings["MelraDex.ElasticSearch.SearchProvider.ServerPort"],
                out configuredPort))
            {
                port = configuredPort;
            }

            return port;
        }
    }
}
