/*
 * Exposes the redisConfiguration section of the application config as typed properties. It is read
 * once into a static instance that RedisCache uses when it connects.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;

namespace MelraDex.Caching.Redis
{
    public class RedisConfiguration : ConfigurationSection
    {
        /// <summary>
        /// The section is loaded once per process; if it is absent, the as-cast leaves Settings
        /// null.
        /// </summary>
        public static RedisConfiguration Settings { get; } = ConfigurationManager.GetSection("redisConfiguration") as RedisConfiguration;

        [ConfigurationProperty("endpoints", IsRequired = true)]
        public string Endpoints
        {
            get { return (string)this["endpoints"]; }
            set { this["endpoints"] = value; }
        }

        public List<string> EndpointList
        {
            get
            {
                // Splits on commas without trimming, so "a:6379, b:6379" keeps a leading space on
                // the second entry.
                return Endpoints.Split(',').ToList();
            }
        }

        [ConfigurationProperty("port", DefaultValue = 6379, IsRequired = false)]
        public int Port
        {
            get { return (int)this["port"]; }
            set { this["port"] = value; }
        }

        [ConfigurationProperty("expiration", DefaultValue = 0, IsRequired = false)]
        public int Expiration
        {
            // RedisCache reads this as minutes of entry lifetime, with 0 meaning no expiry.
            get { return (int)this["expiration"]; }
            set { this["expiration"] = value; }
        }

        [ConfigurationProperty("password", IsRequired = true)]
        public string Password
        {
            get { return (string)this["password"]; }
            set { this["password"] = value; }
        }

    }
}
