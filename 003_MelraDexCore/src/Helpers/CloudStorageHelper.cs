/*
 * Copies the Amazon S3 access key, secret key and region from a configuration section's properties
 * into a NameValueCollection; any other storage provider gets an empty collection.
 */
using System.Collections.Specialized;
using System.Configuration;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Core.Helpers
{
    public sealed class CloudStorageHelper
    {
        /// <summary>
        /// These names are both the property names read from the configuration section and the keys
        /// of the returned collection.
        /// </summary>
        public const string AWSAccessKeyId = "accessKeyId";
        public const string AWSSecretAccessKey = "secretAccessKey";
        public const string AWSRegion = "region";

        /// <summary>
        /// Gets the provider parameters.
        /// </summary>
        /// <param name="provider">The provider.</param>
        /// <param name="configSection">The config section.</param>
        public static NameValueCollection GetProviderParameters(StorageProvider provider, ConfigurationSection configSection)
        {
            var providerParam = new NameValueCollection();
            if (provider == StorageProvider.AmazonS3)
            {
                // Each value is cast to string, so these section properties must hold string
                // values.
                providerParam.Add(AWSAccessKeyId, (string)configSection.ElementInformation.Properties[AWSAccessKeyId].Value);
                providerParam.Add(AWSSecretAccessKey, (string)configSection.ElementInformation.Properties[AWSSecretAccessKey].Value);
                providerParam.Add(AWSRegion, (string)configSection.ElementInformation.Properties[AWSRegion].Value);
            }

            return providerParam;
        }
    }
}
