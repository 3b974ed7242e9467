/*
 * Reads the caching switches from appSettings. ClearRemoteCache is re-read on every access and
 * defaults to false. EnableCaching is parsed once, stored in a nullable static field, and defaults
 * to true.
 */
using System.Configuration;

using MelraDex.Core.Interception;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Configuration class.
    /// </summary>
    internal static class Configuration
    {
        /// <summary>
        /// Enable caching
        /// </summary>
        private static bool? _enableCaching;


        /// <summary>
        /// Gets remote cache clear configuration value
        /// </summary>
        public static bool ClearRemoteCache
        {
            get
            {
                bool returnValue;
                // TryParse fails on a missing key or unparsable text, which both give false.
                if (!bool.TryParse(ConfigurationManager.AppSettings["ClearRemoteCache"], out returnValue))
                {
                    returnValue = false;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Gets configuration value whether caching is done or not.
        /// </summary>
        public static bool EnableCaching
        {
            get
            {
                // Null means the setting has not been read yet; after the first access the stored
                // value is returned, so later changes to the setting are not seen here.
                if (!_enableCaching.HasValue)
                {
                    bool returnValue = true;
                    bool parseSuccess = bool.TryParse(ConfigurationManager.AppSettings["EnableCaching"], out returnValue);
                    if (parseSuccess)
                    {
                        _enableCaching = returnValue;
                    }
                    else
                    {
                        // A failed TryParse leaves returnValue false, so the true default has to
                        // be assigned explicitly.
                        _enableCaching = true;
                    }
                }

                return _enableCaching.Value;
            }
        }
    }
}
