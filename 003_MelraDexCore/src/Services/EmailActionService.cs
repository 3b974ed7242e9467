using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The site's sent bulk email: the discrete email actions (each recipient's mail, its clicks,
    /// statistics and log) and the email batches (the campaigns with their schedules, content,
    /// owners and segments).
    /// </summary>
    public class EmailActionService : ServiceBase
    {
        /// <summary>
        /// Deletes every discrete email action of the site: recipient clicks, statistics and
        /// campaign log entries, then the recipients.
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteAllEmailActions(int siteId)
        {
            DaoFactory.CreateDao<ICampaignRecipientClickUrlDao>().DeleteClickUrlsForSite(siteId);
            DaoFactory.CreateDao<ICampaignStatisticDao>().DeleteCampaignStatisticsBySiteId(siteId);
            DaoFactory.CreateDao<ICampaignLogDao>().DeleteCampaignLogsBySiteId(siteId);
            DaoFactory.CreateDao<ICampaignRecipientDao>().DeleteCampaignRecipientsBySiteId(siteId);
        }

        /// <summary>
        /// Deletes the email batches (campaigns) of the site. Their schedules, content, users and
        /// segment links go first, the campaigns last.
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteEmailBatches(int siteId)
        {
            DaoFactory.CreateDao<IWeeklyScheduleDao>().DeleteWeeklySchedules(siteId);
            DaoFactory.CreateDao<IOnetimeScheduleDao>().DeleteOnetimeScheduleBySiteId(siteId);
            DaoFactory.CreateDao<IMonthlyScheduleDao>().DeleteMonthlyScheduleBySiteId(siteId);
            DaoFactory.CreateDao<IDailyScheduleDao>().DeleteDailyScheduleBySiteId(siteId);
            DaoFactory.CreateDao<ICampaignContentDataDao>().DeleteCampaignContentDataList(siteId);
            DaoFactory.CreateDao<ICampaignUserDao>().DeleteCampaignUsers(siteId);
            DaoFactory.CreateDao<ICampaignContentDao>().DeleteCampaignContentBySiteIdList(siteId);
            DaoFactory.CreateDao<ICampaignSegmentDao>().DeleteCampaignSegmentsBySiteId(siteId);
            DaoFactory.CreateDao<ICampaignDao>().DeleteCampaigns(siteId);
        }
    }
}
