/*
 * Reads the sesConfiguration section of the application config. The access key, secret key and
 * region name are required, and the section fails to load without them. The smtp flag, host and
 * port are optional, with defaults of false, an empty host and 587. Settings loads the section
 * once, when the type is first used; it is null when the section is missing or is of another type,
 * and any read through it then throws.
 */
using System.Configuration;

namespace MelraDex.Core.EmailClients
{
    public class SesConfiguration : ConfigurationSection
    {
        [ConfigurationProperty("accessKey", IsRequired = true)]
        public string AccessKey
        {
            get
            {
                return (string)base["accessKey"];
            }
        }

        [ConfigurationProperty("secretKey", IsRequired = true)]
        public string SecretKey
        {
            get
            {
                return (string)base["secretKey"];
            }
        }

        [ConfigurationProperty("regionName", IsRequired = true)]
        public string RegionName
        {
            get
            {
                return (string)base["regionName"];
            }
        }

        [ConfigurationProperty("smtp", IsRequired = false, DefaultValue = false)]
        public bool UseSmtp
        {
            get
            {
                return (bool)base["smtp"];
            }
        }

        /// <summary>
        /// The empty default host only matters on the SMTP path, which passes it straight to
        /// SmtpClient.
        /// </summary>
        [ConfigurationProperty("host", IsRequired = false, DefaultValue = "")]
        public string SmtpHost
        {
            get
            {
                return (string)base["host"];
            }
        }

        [ConfigurationProperty("port", IsRequired = false, DefaultValue = 587)]
        public int SmtpPort
        {
            get
            {
                return (int)base["port"];
            }
        }

        public static SesConfiguration Settings { get; } = ConfigurationManager.GetSection("sesConfiguration") as SesConfiguration;
    }
}
