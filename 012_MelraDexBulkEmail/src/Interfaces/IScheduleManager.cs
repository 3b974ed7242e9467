/*
 * Declares scheduling a campaign, by its id, to send at a given time.
 */
using System;

namespace MelraDex.BulkEmail.Interfaces
{
    public interface IScheduleManager
    {
        void ScheduleCampaign(string campaignId, DateTime scheduleDateTime);
    }
}
