using System;
using createsend_dotnet;
using MelraDex.BulkEmail.Interfaces;

namespace MelraDex.BulkEmail.CampaignMonitor.Implementation
{
    /// <summary>
    ///     Schedule Manager Class for Campaign Monitor
    /// </summary>
    public class CampaignMonitorScheduleManager : BaseCampaignMonitor, IScheduleManager
    {
        /// <summary>
        /// Constructor for Schedule manager
        /// </summary>
        /// <param name="providerContext"></param>
        public CampaignMonitorScheduleManager(CampaignMonitorProviderContext providerContext)
            : base(providerContext)
        {

        }

        #region IScheduleManager
        
        /// <summary>
        ///     Schedules campaign to be sent on DateTime
        /// </summary>
        /// <param name="campaignId">Campaign ID</param>
        /// <param name="scheduleDateTime">Date and time to schedule campaign</param>
        public void ScheduleCampaign(string campaignId, DateTime scheduleDateTime)
        {
            try
            {
                var campaign = new Campaign(CampaignMonitorAuth, campaignId);
                var confirmEmail = CampaignMonitorContext.ConfirmEmail;
                // The service sends its send confirmation to the context's ConfirmEmail. The date
                // and time are passed to the library unchanged.
                campaign.Send(confirmEmail, scheduleDateTime);
            }
            catch (createsend_dotnet.CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }
        #endregion
    }
}
