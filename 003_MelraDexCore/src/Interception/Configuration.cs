/*
 * Reads the "InterceptionEnabled" app setting on every access and returns true only when the value
 * parses as a boolean true; a missing or unparsable value gives false.
 */
using System.Configuration;

namespace MelraDex.Core.Interception
{
    public static class Configuration
    {
        /// <summary>
        /// Indicated whether interceptors are enabled.
        /// </summary>
        public static bool InterceptionEnabled
        {
            get
            {
                bool enabled;

                if (!bool.TryParse(ConfigurationManager.AppSettings["InterceptionEnabled"], out enabled))
                    enabled = false;

                return enabled;
            }
        }
    }
}
