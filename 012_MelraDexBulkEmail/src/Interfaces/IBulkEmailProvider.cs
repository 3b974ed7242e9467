/*
 * Entry point returned by BulkEmailFactory; it hands out the four manager interfaces and reports
 * the provider's name.
 */
namespace MelraDex.BulkEmail.Interfaces
{
    public interface IBulkEmailProvider
    {
        ICampaignManager GetCampaignManager();
        IScheduleManager GetScheduleManager();
        IMailingListManager GetMailingListManager();
        IStatisticManager GetStatisticManager();
        string GetProviderName();
    }
}
