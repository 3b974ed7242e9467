using System.Configuration;

namespace MelraDex.Web
{
    /// <summary>
    /// The public site's settings, read from the application settings of its config file.
    /// </summary>
    public static class Configuration
    {
        /// <summary>
        /// "ApplicationOffline": true shows the offline message for every site.
        /// </summary>
        public static bool ApplicationOffline
        {
            get { return GetBoolean("ApplicationOffline"); }
        }

        /// <summary>
        /// "Verbose": true logs the serving machine for every request.
        /// </summary>
        public static bool Verbose
        {
            get { return GetBoolean("Verbose"); }
        }

        /// <summary>
        /// "SpiderManagementEnabled": true checks user agents and IP addresses of content requests.
        /// </summary>
        public static bool SpiderManagementEnabled
        {
            get { return GetBoolean("SpiderManagementEnabled"); }
        }

        /// <summary>
        /// "SubscriptionPreferencesHMACSecretKey": the key of the hash carried by emailed sign-in links.
        /// </summary>
        public static string SubscriptionPreferencesHMACSecretKey
        {
            get { return ConfigurationManager.AppSettings["SubscriptionPreferencesHMACSecretKey"]; }
        }

        /// <summary>
        /// A missing or unparsable value reads as false.
        /// </summary>
        private static bool GetBoolean(string key)
        {
            bool value;
            bool.TryParse(ConfigurationManager.AppSettings[key], out value);
            return value;
        }
    }
}
