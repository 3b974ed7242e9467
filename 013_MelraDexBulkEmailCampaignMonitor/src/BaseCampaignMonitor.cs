using System.Configuration;
using createsend_dotnet;

namespace MelraDex.BulkEmail.CampaignMonitor.Implementation
{
    /// <summary>
    ///     Base class for Campaign Monitor service
    /// </summary>
    public class BaseCampaignMonitor
    {
        /// <summary>
        /// Constructor for Base Campaign Monitor
        /// </summary>
        /// <param name="campaignMonitorContext">Campaign Monitor provider context</param>
        public BaseCampaignMonitor(CampaignMonitorProviderContext campaignMonitorContext)
        {
            _campaignMonitorContext = campaignMonitorContext;
            // The API key is read from app settings once, when the instance is built. A missing
            // "api_key" entry becomes an empty string, so nothing fails here and the error only
            // shows up on the first service call.
            CampaignMonitorAuth = new ApiKeyAuthenticationDetails(ConfigurationManager.AppSettings[CampaginMonitorApiKey] ?? string.Empty);
        }

        /// <summary>
        /// Every manager made by one provider shares this same context object.
        /// </summary>
        private CampaignMonitorProviderContext _campaignMonitorContext;

        /// <summary>
        /// Campaign Monitor provider context
        /// </summary>
        public CampaignMonitorProviderContext CampaignMonitorContext
        {
            get { return _campaignMonitorContext; }
        }

        /// <summary>
        /// Campaign Monitor authentication data
        /// </summary>
        public ApiKeyAuthenticationDetails CampaignMonitorAuth { get; }

        /// <summary>
        /// Campaign Monitor api key setting's name in config file
        /// </summary>
        public const string CampaginMonitorApiKey = "api_key"; // Campaign Monitor API key defined in web.config file
    }
}
