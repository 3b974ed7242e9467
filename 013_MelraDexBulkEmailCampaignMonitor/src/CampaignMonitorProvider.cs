using System.Collections.Generic;
using System.Collections.Specialized;
using MelraDex.BulkEmail.Interfaces;

namespace MelraDex.BulkEmail.CampaignMonitor.Implementation
{
    /// <summary>
    /// Main Campaign Monitor Provider class.
    /// </summary>
    public class CampaignMonitorProvider : IBulkEmailProvider
    {
        private CampaignMonitorProviderContext _providerContext;

        /// <summary>
        /// Campaign Monitor provider context.
        /// </summary>
        public CampaignMonitorProviderContext ProviderContext
        {
            get
            {
                return _providerContext;
            }
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="parameters">Dictionary of parameters.</param>
        public CampaignMonitorProvider(NameValueCollection parameters)
        {
            // The context is built once per provider and shared by every manager it returns.
            _providerContext = new CampaignMonitorProviderContext(parameters);
        }

        #region IBulkEmailProvider Members

        /// <summary>
        /// Gets campaign manager instance.
        /// </summary>
        /// <returns>Campaign Manager instance.</returns>
        public ICampaignManager GetCampaignManager()
        {
            // Each Get call returns a new manager. A manager reads the API key from configuration
            // when it is created.
            return new CampaignMonitorCampaignManager(ProviderContext);
        }

        /// <summary>
        /// Gets schedule manager instance.
        /// </summary>
        /// <returns>Schedule Manager instance.</returns>
        public IScheduleManager GetScheduleManager()
        {
            return new CampaignMonitorScheduleManager(ProviderContext);
        }

        /// <summary>
        /// Gets mail list instance.
        /// </summary>
        /// <returns>Mail list instance.</returns>
        public IMailingListManager GetMailingListManager()
        {
            return new CampaignMonitorListManager(ProviderContext);
        }

        /// <summary>
        /// Gets statistic manager instance.
        /// </summary>
        /// <returns>Statistics manager instance.</returns>
        public IStatisticManager GetStatisticManager()
        {
            return new CampaignMonitorStatisticManager(ProviderContext);
        }

        /// <summary>
        /// Gets provider name.
        /// </summary>
        /// <returns>Campaign Monitor provider name.</returns>
        public string GetProviderName()
        {
            // A fixed identifier for this provider.
            return "CampaignMonitor";
        }

        #endregion
    }
}
