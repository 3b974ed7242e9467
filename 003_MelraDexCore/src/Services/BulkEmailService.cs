using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Net.Mail;
using System.Text;
using System.Transactions;
using System.Web;

using Newtonsoft.Json.Linq;

using NLog;

using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Templating;
using MelraDex.Elastic.Core;

using Syncfusion.XlsIO;

using StructureMap;

namespace MelraDex.Core.Services
{
	/// <summary>
	/// Bulk Email processing service layer
	/// </summary>
	public class BulkEmailService : ServiceBase, IBulkEmailService
	{
		#region Constants
		/// <summary>
		/// This marker in a template is replaced by the campaign's preheader text, or removed when
		/// there is none.
		/// </summary>
		private const string EmailPreHeaderPlaceHolderText = "[##PreheaderTextPlaceHolder##]";
		#endregion

		#region Fields
		/// <summary>
		/// These services are created once per service instance and used by RenderUserList.
		/// </summary>
		private UserService _userService = ServiceFactory.CreateService<UserService>();
		private LocationService _locationService = ServiceFactory.CreateService<LocationService>();
		private FieldService _fieldService = ServiceFactory.CreateService<FieldService>();
		#endregion

		#region Public Methods

		/// <summary>
		/// Saves the bulk email type.
		/// </summary>
		/// <param name="bulkEmailType">Type of the bulk email.</param>
		public void SaveBulkEmailType(BulkEmailType bulkEmailType)
		{
			IBulkEmailTypeDao bulkEmailTypeDao = DaoFactory.CreateDao<IBulkEmailTypeDao>();
			bulkEmailTypeDao.Save(bulkEmailType);
		}

		/// <summary>
		/// Saves the content data.
		/// </summary>
		/// <param name="campaignContentData">Campaign Content Data.</param>
		public void SaveCampaignContentData(CampaignContentData campaignContentData)
		{
			ICampaignContentDataDao campaignContentDataDao = DaoFactory.CreateDao<ICampaignContentDataDao>();
			campaignContentDataDao.Save(campaignContentData);
		}

		/// <summary>
		/// Saves the type of the campaign.
		/// </summary>
		/// <param name="campaignType">Type of the campaign.</param>
		public void SaveCampaignType(CampaignType campaignType)
		{
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			campaignTypeDao.Save(campaignType);
		}

		/// <summary>
		/// Saves the email template.
		/// </summary>
		/// <param name="emailTemplate">Email template.</param>
		public void SaveEmailTemplate(EmailTemplate emailTemplate)
		{
			IEmailTemplateDao emailTemplateDao = DaoFactory.CreateDao<IEmailTemplateDao>();
			emailTemplateDao.Save(emailTemplate);
		}

		/// <summary>
		/// Saves the campaign type email templates.
		/// </summary>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <param name="campaignTypeEmailTemplates">The campaign type email templates.</param>
		public void SaveCampaignTypeEmailTemplates(
			int campaignTypeId, CampaignTypeEmailTemplateCollection campaignTypeEmailTemplates)
		{
			// The current rows are read before the transaction opens, so they are not locked
			// against concurrent edits.
			CampaignTypeEmailTemplateCollection campaignTypeEmailTemplatesInDB =
				GetCampaignTypeEmailTemplates(campaignTypeId);

			ICampaignTypeEmailTemplateDao campaignTypeEmailTemplateDao =
				DaoFactory.CreateDao<ICampaignTypeEmailTemplateDao>();

			// Saves and deletes commit together or not at all.
			using (TransactionScope scope = new TransactionScope())
			{
				foreach (CampaignTypeEmailTemplate newItem in campaignTypeEmailTemplates)
				{
					// Rows are matched on the campaign type and template pair. A match reuses the
					// stored Id so Save updates that row instead of inserting a duplicate.
					CampaignTypeEmailTemplate existingItem = campaignTypeEmailTemplatesInDB.FirstOrDefault(
						t => t.CampaignTypeId == newItem.CampaignTypeId &&
							t.EmailTemplateId == newItem.EmailTemplateId);
					if (existingItem != null)
					{
						newItem.Id = existingItem.Id;
					}
					campaignTypeEmailTemplateDao.Save(newItem);
				}
				// Stored rows whose pair no longer appears in the new list are deleted. An empty
				// list therefore removes every template link for the type.
				foreach (CampaignTypeEmailTemplate existingItem in campaignTypeEmailTemplatesInDB)
				{
					CampaignTypeEmailTemplate newItem = campaignTypeEmailTemplates.FirstOrDefault(
						t => t.CampaignTypeId == existingItem.CampaignTypeId &&
							t.EmailTemplateId == existingItem.EmailTemplateId);
					if (newItem == null)
					{
						campaignTypeEmailTemplateDao.DeleteById(existingItem.Id);
					}
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// Saves the email template panes.
		/// </summary>
		/// <param name="emailTemplateId">The email template id.</param>
		/// <param name="emailTemplatePanes">The email template panes.</param>
		public void SaveEmailTemplatePanes(int emailTemplateId, EmailTemplatePaneCollection emailTemplatePanes)
		{
			IEmailTemplatePaneDao emailTemplatePaneDao = DaoFactory.CreateDao<IEmailTemplatePaneDao>();

			using (TransactionScope scope = new TransactionScope())
			{
				// Panes are replaced wholesale: all existing panes are deleted first, then every
				// given pane is saved. Ids on the incoming panes are not reset here.
				emailTemplatePaneDao.DeleteEmailTemplatePanes(emailTemplateId);
				foreach (EmailTemplatePane emailTemplatePane in emailTemplatePanes)
				{
					emailTemplatePaneDao.Save(emailTemplatePane);
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// Saves the campaign contents.
		/// </summary>
		/// <param name="campaignContentList">The campaign content list.</param>
		public void SaveCampaignContents(CampaignContentCollection campaignContentList)
		{
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();

			// All contents commit together, so a failing save leaves none stored.
			using (TransactionScope scope = new TransactionScope())
			{
				foreach (CampaignContent campaignContent in campaignContentList)
				{
					campaignContentDao.Save(campaignContent);
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// Saves the campaign type content group.
		/// </summary>
		/// <param name="campaignTypeContentGroup">The campaign type content group.</param>
		public void SaveCampaignTypeContentGroup(CampaignTypeContentGroup campaignTypeContentGroup)
		{
			ICampaignTypeContentGroupDao campaignTypeContentGroupDao =
				DaoFactory.CreateDao<ICampaignTypeContentGroupDao>();
			campaignTypeContentGroupDao.Save(campaignTypeContentGroup);
		}

		/// <summary>
		/// Saves the campaign.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		public void SaveCampaign(Campaign campaign)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();

			using (TransactionScope scope = new TransactionScope())
			{
				// The campaign is saved first so that a new campaign has its Id. The fixed URL
				// built next embeds that Id.
				campaignDao.Save(campaign);
				SaveCampaignFixedUrl(campaign);
				scope.Complete();
			}
		}

		/// <summary>
		/// Saves the bulk email list.
		/// </summary>
		/// <param name="bulkEmailList">The bulk email list.</param>
		public void SaveBulkEmailList(
			BulkEmailList bulkEmailList)
		{
			IBulkEmailListDao bulkEmailListDao = DaoFactory.CreateDao<IBulkEmailListDao>();

			bulkEmailListDao.Save(bulkEmailList);
		}

		/// <summary>
		/// Saves the campaign statistic.
		/// </summary>
		/// <param name="campaignStatistic">The campaign statistic.</param>
		public void SaveCampaignStatisticData(CampaignStatistic campaignStatistic)
		{
			ICampaignStatisticDao campaignStatisticDao = DaoFactory.CreateDao<ICampaignStatisticDao>();
			campaignStatisticDao.Save(campaignStatistic);
		}

		/// <summary>
		/// Saves the bulk email type field.
		/// </summary>
		/// <param name="bulkEmailTypeField">The bulk email type field.</param>
		public void SaveBulkEmailTypeField(BulkEmailTypeField bulkEmailTypeField)
		{
			IBulkEmailTypeFieldDao bulkEmailTypeFieldDao = DaoFactory.CreateDao<IBulkEmailTypeFieldDao>();
			bulkEmailTypeFieldDao.Save(bulkEmailTypeField);
		}

		/// <summary>
		/// Saves the campaign type schedule.
		/// </summary>
		/// <param name="campaignType">Type of the campaign.</param>
		/// <param name="schedule">The schedule.</param>
		/// <param name="onetimeSchedule">The onetime schedule.</param>
		public void SaveCampaignTypeSchedule(CampaignType campaignType, Schedule schedule, OnetimeSchedule onetimeSchedule)
		{
			using (TransactionScope scope = new TransactionScope())
			{
				// A schedule whose type changed loses its old type-specific row first. A new
				// schedule with Id 0 skips this step.
				DeleteScheduleType(schedule);

				IScheduleDao scheduleDao = DaoFactory.CreateDao<IScheduleDao>();
				scheduleDao.Save(schedule);

				ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
				// The schedule must be saved before this line, because a new schedule only gets
				// its Id from the save. The campaign type and the type-specific row both point at
				// that Id.
				campaignType.ScheduleId = schedule.Id;
				campaignTypeDao.Save(campaignType);

				IOnetimeScheduleDao onetimeScheduleDao = DaoFactory.CreateDao<IOnetimeScheduleDao>();
				onetimeSchedule.ScheduleId = schedule.Id;
				onetimeScheduleDao.Save(onetimeSchedule);

				scope.Complete();
			}
		}

		/// <summary>
		/// Saves the campaign type schedule.
		/// </summary>
		/// <param name="campaignType">Type of the campaign.</param>
		/// <param name="schedule">The schedule.</param>
		/// <param name="dailySchedule">The daily schedule.</param>
		public void SaveCampaignTypeSchedule(CampaignType campaignType, Schedule schedule, DailySchedule dailySchedule)
		{
			using (TransactionScope scope = new TransactionScope())
			{
				DeleteScheduleType(schedule);

				IScheduleDao scheduleDao = DaoFactory.CreateDao<IScheduleDao>();
				scheduleDao.Save(schedule);

				ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
				campaignType.ScheduleId = schedule.Id;
				campaignTypeDao.Save(campaignType);

				IDailyScheduleDao dailyScheduleDao = DaoFactory.CreateDao<IDailyScheduleDao>();
				dailySchedule.ScheduleId = schedule.Id;
				dailyScheduleDao.Save(dailySchedule);

				scope.Complete();
			}
		}

		/// <summary>
		/// Saves the campaign type schedule.
		/// </summary>
		/// <param name="campaignType">Type of the campaign.</param>
		/// <param name="schedule">The schedule.</param>
		/// <param name="weeklySchedule">The weekly schedule.</param>
		public void SaveCampaignTypeSchedule(CampaignType campaignType, Schedule schedule, WeeklySchedule weeklySchedule)
		{
			using (TransactionScope scope = new TransactionScope())
			{
				DeleteScheduleType(schedule);

				IScheduleDao scheduleDao = DaoFactory.CreateDao<IScheduleDao>();
				scheduleDao.Save(schedule);

				ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
				campaignType.ScheduleId = schedule.Id;
				campaignTypeDao.Save(campaignType);

				IWeeklyScheduleDao weeklyScheduleDao = DaoFactory.CreateDao<IWeeklyScheduleDao>();
				weeklySchedule.ScheduleId = schedule.Id;
				weeklyScheduleDao.Save(weeklySchedule);

				scope.Complete();
			}
		}

		/// <summary>
		/// Saves the campaign type schedule.
		/// </summary>
		/// <param name="campaignType">Type of the campaign.</param>
		/// <param name="schedule">The schedule.</param>
		/// <param name="monthlySchedule">The monthly schedule.</param>
		public void SaveCampaignTypeSchedule(CampaignType campaignType, Schedule schedule, MonthlySchedule monthlySchedule)
		{
			using (TransactionScope scope = new TransactionScope())
			{
				DeleteScheduleType(schedule);

				IScheduleDao scheduleDao = DaoFactory.CreateDao<IScheduleDao>();
				scheduleDao.Save(schedule);

				ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
				campaignType.ScheduleId = schedule.Id;
				campaignTypeDao.Save(campaignType);

				IMonthlyScheduleDao monthlyScheduleDao = DaoFactory.CreateDao<IMonthlyScheduleDao>();
				monthlySchedule.ScheduleId = schedule.Id;
				monthlyScheduleDao.Save(monthlySchedule);

				scope.Complete();
			}
		}

		/// <summary>
		/// Saves the campaign user.
		/// </summary>
		/// <param name="campaignUser">The campaign user.</param>
		public void SaveCampaignUser(CampaignUser campaignUser)
		{
			ICampaignUserDao campaignUserDao = DaoFactory.CreateDao<ICampaignUserDao>();
			campaignUserDao.Save(campaignUser);
		}

		/// <summary>
		/// Saves the campaign content.
		/// </summary>
		/// <param name="campaignContent">The campaign content.</param>
		public void SaveCampaignContent(CampaignContent campaignContent)
		{
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();
			campaignContentDao.Save(campaignContent);
		}

		/// <summary>
		/// Saves the segment additional email.
		/// </summary>
		/// <param name="additionalEmail">The additional email.</param>
		public void SaveSegmentAdditionalEmail(SegmentAdditionalEmail additionalEmail)
		{
			ISegmentAdditionalEmailDao segmentAdditionalEmailDao = DaoFactory.CreateDao<ISegmentAdditionalEmailDao>();
			segmentAdditionalEmailDao.Save(additionalEmail);
		}

		/// <summary>
		/// Saves the segment field.
		/// </summary>
		/// <param name="segmentField">The segment field.</param>
		public void SaveSegmentField(SegmentField segmentField)
		{
			ISegmentFieldDao segmentFieldDao = DaoFactory.CreateDao<ISegmentFieldDao>();
			segmentFieldDao.Save(segmentField);
		}

		/// <summary>
		/// Saves the segment condition.
		/// </summary>
		/// <param name="segmentCondition">The segment condition.</param>
		public void SaveSegmentCondition(SegmentCondition segmentCondition)
		{
			ISegmentConditionDao segmentConditionDao = DaoFactory.CreateDao<ISegmentConditionDao>();
			segmentConditionDao.Save(segmentCondition);
		}

		/// <summary>
		/// Saves the campaign segment.
		/// </summary>
		/// <param name="campaignSegment">The campaign segment.</param>
		public void SaveCampaignSegment(CampaignSegment campaignSegment)
		{
			ICampaignSegmentDao campaignSegmentDao = DaoFactory.CreateDao<ICampaignSegmentDao>();
			campaignSegmentDao.Save(campaignSegment);
		}

		/// <summary>
		/// Save Campaign Fixed Url
		/// </summary>
		/// <param name="campaign">The campaign object</param>
		public void SaveCampaignFixedUrl(Campaign campaign)
		{
			SiteService siteService = ServiceFactory.CreateService<SiteService>();

			if (campaign != null)
			{
				CampaignType campaignType = GetCampaignType(campaign.CampaignTypeId);
				Page campaignPage = siteService.GetPage(campaign.SiteId, "CampaignPage");

				// Nothing is written when the campaign type or the site's "CampaignPage" page is
				// missing. The campaign then has no fixed URL.
				if (campaignType != null && campaignPage != null)
				{
					// The URL has the form "/{typeId}-{type name}/{campaignId}-{campaign name}/".
					// For example, type 3 "Weekly News" and campaign 41 "Spring Sale" give a URL
					// such as "/3-weekly-news/41-spring-sale/", depending on
					// StringHelper.FormatUrl.
					string url = String.Format(
						CultureInfo.InvariantCulture,
						"/{0}-{1}/{2}-{3}/",
						campaignType.Id,
						StringHelper.FormatUrl(campaignType.Name),
						campaign.Id,
						StringHelper.FormatUrl(campaign.Name));

					// One fixed URL is kept per campaign. It is loaded and updated in place, so
					// renaming a campaign rewrites its URL instead of adding another.
					FixedUrl campaignFixedUrl = siteService.GetFixedUrl(ContentType.Campaign, campaign.Id);

					if (campaignFixedUrl == null)
					{
						campaignFixedUrl = new FixedUrl();
					}

					campaignFixedUrl.ContentType = ContentType.Campaign;
					campaignFixedUrl.ContentId = campaign.Id;
					campaignFixedUrl.PageId = campaignPage.Id;

					campaignFixedUrl.QueryString = String.Format(
						CultureInfo.InvariantCulture,
						"ettype={0}&epexst={1}",
						"html",
						1);

					campaignFixedUrl.Url = url;
					campaignFixedUrl.SiteId = campaign.SiteId;
					campaignFixedUrl.Enabled = true;

					siteService.SaveFixedUrl(campaignFixedUrl);
				}
			}
		}

		/// <summary>
		/// Saves the segment.
		/// </summary>
		/// <param name="segment">The segment.</param>
		public void SaveSegment(Segment segment)
		{
			ISegmentDao segmentDao = DaoFactory.CreateDao<ISegmentDao>();
			segmentDao.Save(segment);
		}

		/// <summary>
		/// Saves the email template pane.
		/// </summary>
		/// <param name="emailTemplatePane">The email template pane.</param>
		public void SaveEmailTemplatePane(EmailTemplatePane emailTemplatePane)
		{
			IEmailTemplatePaneDao emailTemplatePaneDao = DaoFactory.CreateDao<IEmailTemplatePaneDao>();
			emailTemplatePaneDao.Save(emailTemplatePane);
		}

		/// <summary>
		/// Saves the campaign recipient.
		/// </summary>
		/// <param name="campaignRecipient">The campaign recipient.</param>
		public void SaveCampaignRecipient(CampaignRecipient campaignRecipient)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			campaignRecipientDao.Save(campaignRecipient);
		}

		/// <summary>
		/// Saves the campaign recipient click URL.
		/// </summary>
		/// <param name="campaignRecipientClickUrl">The campaign recipient click URL.</param>
		public void SaveCampaignRecipientClickUrl(CampaignRecipientClickUrl campaignRecipientClickUrl)
		{
			ICampaignRecipientClickUrlDao campaignRecipientClickUrlDao = DaoFactory.CreateDao<ICampaignRecipientClickUrlDao>();
			campaignRecipientClickUrlDao.Save(campaignRecipientClickUrl);
		}

		/// <summary>
		/// Saves the campaign recipients.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		public void SaveCampaignRecipients(int campaignId)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();

			CampaignSegmentInformation campaignSegmentInformation = BuildCampaignSegmentInformation(campaignId);
			campaignRecipientDao.SaveCampaignRecipients(campaignSegmentInformation);
		}

		/// <summary>
		/// Saves the camapign log.
		/// </summary>
		/// <param name="camapignLog">The camapign log.</param>
		public void SaveCampaignLog(CampaignLog camapignLog)
		{
			ICampaignLogDao campaignLogDao = DaoFactory.CreateDao<ICampaignLogDao>();
			campaignLogDao.Save(camapignLog);
		}
		#endregion

		#region GetById Methods
		/// <summary>
		/// Gets the type of the campaign types.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <param name="sortBy">The sort by.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <returns>a collection of type of the campaign types</returns>
		public CampaignTypeCollection GetCampaignTypes(int siteId, int pageSize,
			int pageIndex, string sortBy, string sortOrder)
		{
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			return campaignTypeDao.GetCampaignTypes(siteId, pageSize, pageIndex, sortBy, sortOrder);
		}

		/// <summary>
		/// Gets the type of the campaign types.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <returns></returns>
		public CampaignTypeCollection GetCampaignTypes(int siteId)
		{
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			return campaignTypeDao.GetCampaignTypes(siteId);
		}

		/// <summary>
		/// Gets the type of the campaign types vendor specific.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="vendorSpecific">if set to <c>true</c> [vendor specific].</param>
		/// <returns></returns>
		public CampaignTypeCollection GetCampaignTypesVendorSpecific(int siteId, bool vendorSpecific)
		{
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			return campaignTypeDao.GetCampaignTypesVendorSpecific(siteId, vendorSpecific);
		}

		/// <summary>
		/// Gets the campaign.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns>a instance of the campaign object</returns>
		public Campaign GetCampaign(int campaignId)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetById(campaignId);
		}

		/// <summary>
		/// Gets the type of the bulk email types.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <returns>a collection of type of the bulk email types</returns>
		public BulkEmailTypeCollection GetBulkEmailTypes(int siteId)
		{
			IBulkEmailTypeDao bulkEmailTypeDao = DaoFactory.CreateDao<IBulkEmailTypeDao>();
			return bulkEmailTypeDao.GetBulkEmailTypes(siteId);
		}

		/// <summary>
		/// Gets the type of the bulk email.
		/// </summary>
		/// <param name="bulkEmailTypeId">The bulk email type id.</param>
		/// <returns>a instance of the bulk email type object</returns>
		public BulkEmailType GetBulkEmailType(int bulkEmailTypeId)
		{
			IBulkEmailTypeDao bulkEmailTypeDao = DaoFactory.CreateDao<IBulkEmailTypeDao>();
			return bulkEmailTypeDao.GetById(bulkEmailTypeId);
		}

		/// <summary>
		/// Gets the campaign content data.
		/// </summary>
		/// <param name="campaignContentDataId">The campaign content data id.</param>
		/// <returns>a instance of the campaign content data object</returns>
		public CampaignContentData GetCampaignContentData(int campaignContentDataId)
		{
			ICampaignContentDataDao campaignContentDataDao = DaoFactory.CreateDao<ICampaignContentDataDao>();
			return campaignContentDataDao.GetById(campaignContentDataId);
		}

		/// <summary>
		/// Gets the type of the campaign.
		/// </summary>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <returns>a instance of the type of the campaign object</returns>
		public CampaignType GetCampaignType(int campaignTypeId)
		{
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			return campaignTypeDao.GetById(campaignTypeId);
		}

		/// <summary>
		/// Gets the campaign content data list.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="campaignTypeContentGroupId">The campaign type content group id.</param>
		/// <returns>a collection of the campaign content data</returns>
		public CampaignContentDataCollection GetCampaignContentDataList(int campaignId, int campaignTypeContentGroupId)
		{
			ICampaignContentDataDao campaignContentDataDao = DaoFactory.CreateDao<ICampaignContentDataDao>();
			return campaignContentDataDao.GetCampaignContentDataList(campaignId, campaignTypeContentGroupId);
		}

		/// <summary>
		/// Gets the email templates by campaign type id.
		/// </summary>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <returns>a collection of the email template</returns>
		public EmailTemplateCollection GetEmailTemplatesByCampaignTypeId(int campaignTypeId)
		{
			IEmailTemplateDao emailTemplateDao = DaoFactory.CreateDao<IEmailTemplateDao>();
			return emailTemplateDao.GetEmailTemplatesByCampaignTypeId(campaignTypeId);
		}

		/// <summary>
		/// Gets the email templates.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <returns>a collection of the email template</returns>
		public EmailTemplateCollection GetEmailTemplates(int siteId)
		{
			IEmailTemplateDao emailTemplateDao = DaoFactory.CreateDao<IEmailTemplateDao>();
			return emailTemplateDao.GetEmailTemplates(siteId);
		}

		/// <summary>
		/// Gets the email templates with sorting.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="sortBy">The sort by.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <returns></returns>
		public EmailTemplateCollection GetEmailTemplatesWithSorting(int siteId, string sortBy, string sortOrder)
		{
			IEmailTemplateDao emailTemplateDao = DaoFactory.CreateDao<IEmailTemplateDao>();
			return emailTemplateDao.GetEmailTemplatesWithSorting(siteId, sortBy, sortOrder);
		}

		/// <summary>
		/// Gets the campaigns.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="siteId">The site id.</param>
		/// <param name="filterCampaignName">Name of the filter campaign.</param>
		/// <param name="filterCampaignStatus">The filter campaign status.</param>
		/// <param name="filterCampaignTypeId">The filter campaign type id.</param>
		/// <param name="filterIsPrivate">The filter is private.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <param name="sortBy">The sort by.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <param name="scheduledDate">The scheduled date.</param>
		/// <param name="vendorId">The vendor id.</param>
		/// <param name="filterCampaignYear">The campaign year filter.</param>
		/// <param name="associatedArticle">The associated article</param>
		/// <returns>a collection of campaigns</returns>
		public CampaignCollection GetCampaigns(
			int campaignId,
			int siteId, string filterCampaignName,
			string filterCampaignStatus, int? filterCampaignTypeId,
			bool? filterIsPrivate, int pageSize, int pageIndex,
			string sortBy, string sortOrder, string scheduledDate, int vendorId, int? filterCampaignYear, int? associatedArticle)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();

			CampaignListQueryParameter parameters = new CampaignListQueryParameter();
			parameters.CampaignId = campaignId;
			parameters.SiteId = siteId;
			parameters.CampaignName = filterCampaignName;
			parameters.CampaignStatus = filterCampaignStatus;
			parameters.CampaignType = filterCampaignTypeId;
			parameters.Private = filterIsPrivate;
			parameters.CampaignYear = filterCampaignYear;
			parameters.AssociatedArticle = associatedArticle;
			parameters.PageSize = pageSize;
			parameters.PageIndex = pageIndex;
			parameters.SortBy = sortBy;
			parameters.SortOrder = sortOrder;
			parameters.ScheduledDate = scheduledDate;
			parameters.VendorId = vendorId;

			return campaignDao.GetCampaigns(parameters);
		}

		/// <summary>
		/// Gets the campaign years.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <returns></returns>
		public List<int> GetCampaignYears(int siteId)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignYears(siteId);
		}

		/// <summary>
		/// Gets the email template.
		/// </summary>
		/// <param name="emailTemplateId">The email template id.</param>
		/// <returns>a instance of the email template object</returns>
		public EmailTemplate GetEmailTemplate(int emailTemplateId)
		{
			IEmailTemplateDao emailTemplateDao = DaoFactory.CreateDao<IEmailTemplateDao>();
			return emailTemplateDao.GetById(emailTemplateId);
		}

		/// <summary>
		/// Gets the type of the campaign types for bulk email.
		/// </summary>
		/// <param name="bulkEmailTypeId">The bulk email type id.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <param name="sortBy">The sort by.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <returns>a collection of type of the campaign objects</returns>
		public CampaignTypeCollection GetCampaignTypesForBulkEmailType(
			int bulkEmailTypeId, int pageSize, int pageIndex, string sortBy, string sortOrder)
		{
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			return campaignTypeDao.GetCampaignTypesForBulkEmailType(bulkEmailTypeId,
				pageSize, pageIndex, sortBy, sortOrder);
		}

		/// <summary>
		/// Gets the campaign type email templates.
		/// </summary>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <returns>a collection of campaign type email template objects</returns>
		public CampaignTypeEmailTemplateCollection GetCampaignTypeEmailTemplates(
			int campaignTypeId)
		{
			ICampaignTypeEmailTemplateDao campaignTypeEmailTemplateDao =
				DaoFactory.CreateDao<ICampaignTypeEmailTemplateDao>();
			return campaignTypeEmailTemplateDao.GetCampaignTypeEmailTemplates(campaignTypeId);
		}

		/// <summary>
		/// Gets the campaigns.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="startRowIndex">Start index of the row.</param>
		/// <param name="endRowIndex">End index of the row.</param>
		/// <returns>a collection of campaign objects</returns>
		public CampaignCollection GetCampaigns(int? siteId, int startRowIndex,
			int endRowIndex)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaigns(siteId, startRowIndex, endRowIndex);
		}

		/// <summary>
		/// Gets the campaign users.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns>a collection of campaign user objects</returns>
		public CampaignUserCollection GetCampaignUsers(int campaignId)
		{
			ICampaignUserDao campaignUserDao = DaoFactory.CreateDao<ICampaignUserDao>();
			return campaignUserDao.GetCampaignUsers(campaignId);
		}

		/// <summary>
		/// Gets the campaign user information list.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns>a collection of the campaign user information object</returns>
		public CampaignUserInformationCollection GetCampaignUserInformationList(int campaignId)
		{
			ICampaignUserDao campaignUserDao = DaoFactory.CreateDao<ICampaignUserDao>();
			IUserDao userDao = DaoFactory.CreateDao<IUserDao>();

			CampaignUserCollection campaignUsers = campaignUserDao.GetCampaignUsers(campaignId);
			CampaignUserInformationCollection campaignUserList =
				new CampaignUserInformationCollection();

			foreach (CampaignUser campaignUser in campaignUsers)
			{
				CampaignUserInformation campaignUserInformation = new CampaignUserInformation();
				campaignUserInformation.CampaignUser = campaignUser;
				campaignUserInformation.User = userDao.GetById(campaignUser.UserId);
				campaignUserList.Add(campaignUserInformation);
			}
			return campaignUserList;
		}

		/// <summary>
		/// Gets the email template panes.
		/// </summary>
		/// <param name="emailTemplateId">The email template id.</param>
		/// <returns>a collection of email template pane objects</returns>
		public EmailTemplatePaneCollection GetEmailTemplatePanes(int emailTemplateId)
		{
			IEmailTemplatePaneDao emailTemplatePaneDao = DaoFactory.CreateDao<IEmailTemplatePaneDao>();
			return emailTemplatePaneDao.GetEmailTemplatePanes(emailTemplateId);
		}

		/// <summary>
		/// Gets the campaign type content groups by campaign type id.
		/// </summary>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <returns>a collection of campaign type content group objects</returns>
		public CampaignTypeContentGroupCollection GetCampaignTypeContentGroupsByCampaignTypeId(int campaignTypeId)
		{
			ICampaignTypeContentGroupDao campaignTypeContentGroupDao =
				DaoFactory.CreateDao<ICampaignTypeContentGroupDao>();
			return campaignTypeContentGroupDao.GetCampaignTypeContentGroupsByCampaignTypeId(campaignTypeId);
		}

		/// <summary>
		/// Gets the campaign type content group.
		/// </summary>
		/// <param name="campaignTypeContentGroupId">The campaign type content group id.</param>
		/// <returns>a instance of the campaign type content group object</returns>
		public CampaignTypeContentGroup GetCampaignTypeContentGroup(int campaignTypeContentGroupId)
		{
			ICampaignTypeContentGroupDao campaignTypeContentGroupDao =
				DaoFactory.CreateDao<ICampaignTypeContentGroupDao>();
			return campaignTypeContentGroupDao.GetById(campaignTypeContentGroupId);
		}

		/// <summary>
		/// Gets the campaign content list.
		/// </summary>
		/// <param name="contentType">Type of the content.</param>
		/// <param name="contentId">The content id.</param>
		/// <returns>a collection of campaign content objects</returns>
		public CampaignContentCollection GetCampaignContentList(ContentType contentType, int contentId)
		{
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();
			return campaignContentDao.GetCampaignContent(contentType, contentId);
		}

		/// <summary>
		/// Gets or sets the size of the batch.
		/// </summary>
		/// <value>The size of the batch.</value>
		public int BatchSize { get; set; }

		/// <summary>
		/// Gets the campaign owner emails.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns>a collection of the email objects</returns>
		public EmailCollection GetCampaignOwnerEmails(int campaignId)
		{
			// Owner user ids are joined into a comma-separated list, for example "12,45,7", for a
			// single lookup. No owners means no lookup and a null result, not an empty collection.
			CampaignUserCollection campaignUsers = GetCampaignUsers(campaignId);
			StringBuilder userIds = new StringBuilder();
			foreach (CampaignUser campaignUser in campaignUsers)
			{
				if (userIds.Length > 0)
				{
					userIds.Append(",");
				}
				userIds.Append(campaignUser.UserId.ToString(CultureInfo.InvariantCulture));
			}
			EmailCollection emailCollection = null;
			if (userIds.Length > 0)
			{
				ContactService contactService = ServiceFactory.CreateService<ContactService>();
				emailCollection = contactService.GetUserEmails(userIds.ToString());
			}
			return emailCollection;
		}

		/// <summary>
		/// Gets the weekly schedule.
		/// </summary>
		/// <param name="scheduleId">The schedule id.</param>
		/// <returns>a instance of the weekly schedule object</returns>
		public WeeklySchedule GetWeeklySchedule(int scheduleId)
		{
			IWeeklyScheduleDao weeklyScheduleDao = DaoFactory.CreateDao<IWeeklyScheduleDao>();
			return weeklyScheduleDao.GetWeeklySchedule(scheduleId);
		}

		/// <summary>
		/// Gets the monthly schedule.
		/// </summary>
		/// <param name="scheduleId">The schedule id.</param>
		/// <returns>a instance of the monthly schedule object</returns>
		public MonthlySchedule GetMonthlySchedule(int scheduleId)
		{
			IMonthlyScheduleDao monthlyScheduleDao = DaoFactory.CreateDao<IMonthlyScheduleDao>();
			return monthlyScheduleDao.GetMonthlySchedule(scheduleId);
		}

		/// <summary>
		/// Gets the onetime schedule.
		/// </summary>
		/// <param name="scheduleId">The schedule id.</param>
		/// <returns>a instance of the onetime schedule object</returns>
		public OnetimeSchedule GetOnetimeSchedule(int scheduleId)
		{
			IOnetimeScheduleDao onetimeScheduleDao = DaoFactory.CreateDao<IOnetimeScheduleDao>();
			return onetimeScheduleDao.GetOnetimeSchedule(scheduleId);
		}

		/// <summary>
		/// Gets the bulk email lists.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <returns>a collection of the bulk email list objects</returns>
		public BulkEmailListCollection GetBulkEmailLists(int siteId)
		{
			IBulkEmailListDao bulkEmailListDao = DaoFactory.CreateDao<IBulkEmailListDao>();

			return bulkEmailListDao.GetBulkEmailListBySite(siteId);
		}

		/// <summary>
		/// Gets the bulk email lists.
		/// </summary>
		/// <returns>a collection of the bulk email list objects</returns>
		public BulkEmailListCollection GetBulkEmailLists()
		{
			IBulkEmailListDao bulkEmailListDao = DaoFactory.CreateDao<IBulkEmailListDao>();

			return bulkEmailListDao.GetBulkEmailLists();
		}

		/// <summary>
		/// Gets the bulk email list.
		/// </summary>
		/// <param name="bulkEmailListId">The bulk email list id.</param>
		/// <returns>a instance of the BulkEmailList object</returns>
		public BulkEmailList GetBulkEmailList(int bulkEmailListId)
		{
			IBulkEmailListDao bulkEmailListDao = DaoFactory.CreateDao<IBulkEmailListDao>();
			return bulkEmailListDao.GetById(bulkEmailListId);
		}

		/// <summary>
		/// Gets the bulk email list.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="provider">The provider.</param>
		/// <returns>a instance of the BulkEmailList object</returns>
		public BulkEmailList GetBulkEmailList(int siteId, EmailProvider provider)
		{
			IBulkEmailListDao bulkEmailListDao = DaoFactory.CreateDao<IBulkEmailListDao>();
			return bulkEmailListDao.GetBulkEmailList(siteId, provider);
		}

		/// <summary>
		/// Gets the type of the bulk email type fields.
		/// </summary>
		/// <param name="bulkEmailTypeId">The bulk email type id.</param>
		/// <returns>a collection of the bulk email type field objects</returns>
		public BulkEmailTypeFieldCollection GetBulkEmailTypeFields(int bulkEmailTypeId)
		{
			IBulkEmailTypeFieldDao bulkEmailTypeFieldDao = DaoFactory.CreateDao<IBulkEmailTypeFieldDao>();
			return bulkEmailTypeFieldDao.GetBulkEmailTypeFields(bulkEmailTypeId);
		}

		/// <summary>
		/// Gets the type of the bulk email type field.
		/// </summary>
		/// <param name="bulkEmailTypeId">The bulk email type id.</param>
		/// <param name="fieldId">The field id.</param>
		/// <returns>a instance of the bulk email type field object</returns>
		public BulkEmailTypeField GetBulkEmailTypeField(int bulkEmailTypeId,
			int fieldId)
		{
			IBulkEmailTypeFieldDao bulkEmailTypeFieldDao = DaoFactory.CreateDao<IBulkEmailTypeFieldDao>();
			return bulkEmailTypeFieldDao.GetBulkEmailTypeField(bulkEmailTypeId, fieldId);
		}

		/// <summary>
		/// Gets the type of the bulk email type fields for the site.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <returns>a collection of the BulkEmailTypeField objects</returns>
		public BulkEmailTypeFieldCollection GetBulkEmailTypeFieldsForTheSite(int siteId)
		{
			IBulkEmailTypeFieldDao bulkEmailTypeFieldDao = DaoFactory.CreateDao<IBulkEmailTypeFieldDao>();
			return bulkEmailTypeFieldDao.GetBulkEmailTypeFieldsForTheSite(siteId);
		}

		/// <summary>
		/// Gets the daily schedule next schedule date.
		/// </summary>
		/// <param name="dailySchedule">The daily schedule.</param>
		/// <param name="campaign">The campaign.</param>
		/// <returns></returns>
		private DateTime? GetDailyScheduleNextScheduleDate(DailySchedule dailySchedule, Campaign campaign)
		{
			DateTime? nextScheduleDateTime = null;
			// An interval of zero or less never produces a date. It also keeps the modulo and
			// division below from dividing by zero.
			if (dailySchedule.RecurrenceInterval > 0)
			{
				DateTime nextScheduleDate;
				if (campaign != null)
				{
					// For a follow-up campaign, the next date is the previous scheduled date plus
					// one interval. This assumes CampaignScheduledDate has a value, because .Value
					// throws when it is null.
					nextScheduleDate = campaign.CampaignScheduledDate.Value
						.AddDays(dailySchedule.RecurrenceInterval);
				}
				else
				{
					// The first campaign starts on StartDate, including whatever time of day
					// StartDate carries. Only the send time's hour and minute are applied below.
					nextScheduleDate = dailySchedule.StartDate;
				}

				if (nextScheduleDate >= dailySchedule.StartDate
					&& nextScheduleDate < dailySchedule.EndDate)
				{
					DateTime time = dailySchedule.Time;
					int hour = 0;
					int minute = 0;
					hour = time.Hour;
					minute = time.Minute;

					// Seconds are always zero. Only the hour and minute of the schedule's Time are
					// used.
					nextScheduleDateTime = new DateTime(nextScheduleDate.Year,
						nextScheduleDate.Month, nextScheduleDate.Day, hour, minute, 0);

					if (nextScheduleDateTime.HasValue)
					{
						if (nextScheduleDateTime.Value.CompareTo(DateTime.Now) < 0)
						{
							// If the Schedule Time has passed
							// calculate the next feasible schedule time
							DateTime todayScheduleDate;
							// The time passed is measured from the schedule date, not from the
							// combined date and time. Its hour and minute parts therefore include
							// the configured send time.
							TimeSpan timePassed = DateTime.Now.Subtract(nextScheduleDate);
							// Worked example: interval 3 days, start date 1st, send time 09:00,
							// now the 8th at 10:00. Seven days have passed, so daysPassed = 2 and
							// the remainder is 1. The next date is 1st + (2 + 1) * 3 = the 10th at
							// 09:00.
							int timeProcessed = (timePassed.Days %
								dailySchedule.RecurrenceInterval);
							int daysPassed = (timePassed.Days / dailySchedule.RecurrenceInterval);
							// Only an exact whole number of intervals with zero hours and minutes
							// counts as "today". Any other remainder moves on to the next full
							// interval.
							if (timeProcessed == 0 &&
								timePassed.Hours == 0 && timePassed.Minutes == 0)
							{
								todayScheduleDate = DateTime.Now;
							}
							else
							{
								todayScheduleDate = nextScheduleDate.AddDays((daysPassed + 1) *
									dailySchedule.RecurrenceInterval);
							}

							nextScheduleDateTime = new DateTime(todayScheduleDate.Year,
								todayScheduleDate.Month, todayScheduleDate.Day, hour, minute, 0);
							if (nextScheduleDateTime.HasValue)
							{
								// Here a date equal to EndDate is still kept. The first range
								// check above excludes the end date, and the monthly calculation
								// below also treats the end as exclusive.
								if (nextScheduleDateTime.Value.CompareTo(dailySchedule.EndDate) > 0)
								{
									// Removing further looping if we can guarantee 
									// no further recurrence is possible
									nextScheduleDateTime = null;
								}
							}
						}
					}
				}
			}
			return nextScheduleDateTime;
		}

		/// <summary>
		/// Gets the weekly schedule next schedule date.
		/// </summary>
		/// <param name="weeklySchedule">The weekly schedule.</param>
		/// <param name="campaign">The campaign.</param>
		/// <returns></returns>
		private DateTime? GetWeeklyScheduleNextScheduleDate(WeeklySchedule weeklySchedule,
			Campaign campaign)
		{
			DateTime? nextScheduleDateTime = null;
			if (weeklySchedule.RecurrenceInterval > 0)
			{
				DateTime nextScheduleDate;
				if (campaign != null)
				{
					// Weekly intervals are counted in days. For example, an interval of 2 steps 14
					// days from the last scheduled date. The weekday is not checked again on this
					// path.
					nextScheduleDate = campaign.CampaignScheduledDate.Value
						.AddDays(weeklySchedule.RecurrenceInterval * 7);
				}
				else
				{
					nextScheduleDate = weeklySchedule.StartDate;
					// For the first campaign, the date moves forward day by day to the configured
					// weekday, so it is at most 6 days after StartDate. If that lands on or after
					// EndDate, no date is produced.
					while (nextScheduleDate.DayOfWeek != weeklySchedule.Weekday)
					{
						nextScheduleDate = nextScheduleDate.AddDays(1);
					}
				}

				if (nextScheduleDate >= weeklySchedule.StartDate
					&& nextScheduleDate < weeklySchedule.EndDate)
				{
					DateTime time = weeklySchedule.Time;
					int hour = 0;
					int minute = 0;
					hour = time.Hour;
					minute = time.Minute;

					// Seconds are always zero here too.
					nextScheduleDateTime = new DateTime(nextScheduleDate.Year,
						nextScheduleDate.Month, nextScheduleDate.Day, hour, minute, 0);

					if (nextScheduleDateTime.HasValue)
					{
						if (nextScheduleDateTime.Value.CompareTo(DateTime.Now) < 0)
						{
							// If the Schedule Time has passed
							// calculate the next feasible schedule time
							DateTime todayScheduleDate;
							// Same catch-up as the daily schedule, using interval * 7 days.
							// Example: interval 2, first date the 1st, now the 20th. Nineteen days
							// have passed, so daysPassed = 1 and the next date is the 1st + 28
							// days.
							TimeSpan timePassed = DateTime.Now.Subtract(nextScheduleDate);
							int timeProcessed = (timePassed.Days %
								(weeklySchedule.RecurrenceInterval * 7));
							int daysPassed = (timePassed.Days /
								(weeklySchedule.RecurrenceInterval * 7));
							if (timeProcessed == 0 &&
								timePassed.Hours == 0 && timePassed.Minutes == 0)
							{
								todayScheduleDate = DateTime.Now;
							}
							else
							{
								todayScheduleDate = nextScheduleDate
									.AddDays((daysPassed + 1) * weeklySchedule
									.RecurrenceInterval * 7);
							}

							nextScheduleDateTime = new DateTime(todayScheduleDate.Year,
								todayScheduleDate.Month, todayScheduleDate.Day, hour, minute, 0);
							if (nextScheduleDateTime.HasValue)
							{
								if (nextScheduleDateTime.Value
									.CompareTo(weeklySchedule.EndDate) > 0)
								{
									// Removing further looping if we can guarantee 
									// no further recurrence is possible
									nextScheduleDateTime = null;
								}
							}
						}
					}
				}
			}
			return nextScheduleDateTime;
		}

		/// <summary>
		/// Gets the monthly schedule next schedule date.
		/// </summary>
		/// <param name="monthlySchedule">The monthly schedule.</param>
		/// <param name="campaign">The campaign.</param>
		/// <returns></returns>
		private DateTime? GetMonthlyScheduleNextScheduleDate(MonthlySchedule monthlySchedule,
			Campaign campaign)
		{
			// An interval of 0 or less gives no later date once the first date has passed.
			DateTime? nextScheduleDateTime = null;

			DateTime nextScheduleDate;
			if (campaign != null)
			{
				// AddMonths clamps to the last valid day. For example, 31 January plus one month
				// gives 28 or 29 February, and later steps continue from that clamped day.
				nextScheduleDate = campaign.CampaignScheduledDate.Value
					.AddMonths(monthlySchedule.RecurrenceInterval);
			}
			else
			{
				nextScheduleDate = monthlySchedule.StartDate;
				// This walks forward until the day of the month matches. If Day is outside 1..31
				// it never matches and the loop does not end. A Day of 31 skips past months that
				// are shorter.
				while (nextScheduleDate.Day != monthlySchedule.Day)
				{
					nextScheduleDate = nextScheduleDate.AddDays(1);
				}
			}

			if (nextScheduleDate >= monthlySchedule.StartDate
				&& nextScheduleDate < monthlySchedule.EndDate)
			{
				DateTime time = monthlySchedule.Time;
				int hour = 0;
				int minute = 0;
				hour = time.Hour;
				minute = time.Minute;

				// The time of day comes from Time, with seconds set to zero.
				nextScheduleDateTime = new DateTime(nextScheduleDate.Year,
					nextScheduleDate.Month, nextScheduleDate.Day, hour, minute, 0);

				// This steps whole intervals until the date is no longer in the past. Unlike the
				// daily and weekly versions, it loops rather than computing the jump. The HasValue
				// check inside ends the loop when no later date can be produced.
				while (nextScheduleDateTime.HasValue)
				{
					// Find the first date thats greater than now
					if (nextScheduleDateTime.Value.CompareTo(DateTime.Now) < 0)
					{
						nextScheduleDateTime = monthlySchedule.RecurrenceInterval > 0
							? nextScheduleDateTime.Value.AddMonths(monthlySchedule.RecurrenceInterval)
							: (DateTime?)null;
						if (nextScheduleDateTime.HasValue)
						{
							continue;
						}
					}
					break;
				}

				if (nextScheduleDateTime.HasValue)
				{
					// The end date is exclusive here. A next date equal to EndDate yields null.
					if (nextScheduleDateTime.Value.CompareTo(monthlySchedule.EndDate) >= 0)
					{
						nextScheduleDateTime = null;
					}
				}
			}
			return nextScheduleDateTime;
		}

		/// <summary>
		/// Gets the campaign content data list.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public CampaignContentDataCollection GetCampaignContentDataList(int campaignId)
		{
			ICampaignContentDataDao campaignContentDataDao = DaoFactory.CreateDao<ICampaignContentDataDao>();
			return campaignContentDataDao.GetCampaignContentDataByCampaignId(campaignId);
		}

		/// <summary>
		/// Get Campaign Statistics
		/// </summary>
		/// <param name="campaignId">The id of the campaign to get statistics</param>
		/// <returns>Returns the statistics of the campaign</returns>
		public CampaignStatistic GetCampaignStatisticsForCampaign(int campaignId)
		{
			ICampaignStatisticDao campaignStatisticDao = DaoFactory.CreateDao<ICampaignStatisticDao>();
			return campaignStatisticDao.GetCampaignStatistic(campaignId);
		}

		/// <summary>
		/// Gets the bulk email types.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="startRowIndex">Start index of the row.</param>
		/// <param name="endRowIndex">End index of the row.</param>
		/// <param name="sortBy">The sort by.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <returns></returns>
		public BulkEmailTypeCollection GetBulkEmailTypes(int siteId,
			int startRowIndex, int endRowIndex, string sortBy, string sortOrder)
		{
			IBulkEmailTypeDao bulkEmailTypeDao = DaoFactory.CreateDao<IBulkEmailTypeDao>();
			return bulkEmailTypeDao.GetBulkEmailTypes(siteId, startRowIndex,
				endRowIndex, sortBy, sortOrder);
		}

		/// <summary>
		/// Gets the bulk email type field.
		/// </summary>
		/// <param name="bulkEmailTypeId">The id of the bulk email type</param>
		/// <returns>BulkEmailField with the given id</returns>
		public BulkEmailTypeField GetBulkEmailTypeField(int bulkEmailTypeId)
		{
			IBulkEmailTypeFieldDao bulkEmailTypeFieldDao = DaoFactory.CreateDao<IBulkEmailTypeFieldDao>();
			return bulkEmailTypeFieldDao.GetById(bulkEmailTypeId);
		}

		/// <summary>
		/// Gets the type of the segments by.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="segmentType">Type of the segment.</param>
		/// <param name="segmentStatus">The segment status.</param>
		/// <returns></returns>
		public SegmentCollection GetSegmentsByTypeAndSite(int siteId,
			SegmentType segmentType, int? segmentStatus)
		{
			ISegmentDao segmentDao = DaoFactory.CreateDao<ISegmentDao>();
			return segmentDao.GetSegmentsBySiteAndType(siteId, segmentType, segmentStatus);
		}

		/// <summary>
		/// Gets the segment fields.
		/// </summary>
		/// <param name="segmentId">The segment id.</param>
		/// <returns></returns>
		public SegmentFieldCollection GetSegmentFields(int segmentId)
		{
			ISegmentFieldDao segmentFieldDao = DaoFactory.CreateDao<ISegmentFieldDao>();
			return segmentFieldDao.GetSegmentFieldsBySegment(segmentId);
		}

		/// <summary>
		/// Gets the segment conditions.
		/// </summary>
		/// <param name="segmentFieldId">The segment field id.</param>
		/// <returns></returns>
		public SegmentConditionCollection GetSegmentConditions(int segmentFieldId)
		{
			ISegmentConditionDao segmentConditionDao = DaoFactory.CreateDao<ISegmentConditionDao>();
			return segmentConditionDao.GetSegmentConditionsBySegmentField(segmentFieldId);
		}

		/// <summary>
		/// Gets the type of the segment conditions by field.
		/// </summary>
		/// <param name="fieldType">Type of the field.</param>
		/// <returns></returns>
		public SegmentConditionCollection GetSegmentConditionsByFieldType(int fieldType)
		{
			ISegmentConditionDao segmentConditionDao = DaoFactory.CreateDao<ISegmentConditionDao>();
			return segmentConditionDao.GetSegmentConditionsByFieldType(fieldType);
		}

		/// <summary>
		/// Gets the campaign user.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="userId">The user id.</param>
		/// <returns></returns>
		public CampaignUser GetCampaignUser(int campaignId, int userId)
		{
			ICampaignUserDao campaignUserDao = DaoFactory.CreateDao<ICampaignUserDao>();
			return campaignUserDao.GetCampaignUser(campaignId, userId);
		}

		/// <summary>
		/// Gets the daily schedule.
		/// </summary>
		/// <param name="scheduleId">The schedule id.</param>
		/// <returns></returns>
		public DailySchedule GetDailySchedule(int scheduleId)
		{
			IDailyScheduleDao dailyScheduleDao = DaoFactory.CreateDao<IDailyScheduleDao>();
			return dailyScheduleDao.GetDailySchedule(scheduleId);
		}

		/// <summary>
		/// Gets the campaign content.
		/// </summary>
		/// <param name="contentType">Type of the content.</param>
		/// <param name="contentId">The content id.</param>
		/// <param name="pane">The pane.</param>
		/// <returns></returns>
		public CampaignContent GetCampaignContent(ContentType contentType, int contentId, string pane)
		{
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();
			return campaignContentDao.GetCampaignContent(contentType, contentId, pane);
		}

		/// <summary>
		/// Gets the email template pane.
		/// </summary>
		/// <param name="emailTemplatePaneId">The email template pane id.</param>
		/// <returns></returns>
		public EmailTemplatePane GetEmailTemplatePane(int emailTemplatePaneId)
		{
			IEmailTemplatePaneDao emailTemplatePaneDao = DaoFactory.CreateDao<IEmailTemplatePaneDao>();
			return emailTemplatePaneDao.GetById(emailTemplatePaneId);
		}

		/// <summary>
		/// Gets the campaigns by bulk email type and sorting filtering parameters.
		/// </summary>
		/// <param name="bulkEmailTypeIds">The bulk email type ids.</param>
		/// <param name="sortBy">The sort by.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <param name="isUserSpecific">if set to <c>true</c> [is user specific].</param>
		/// <param name="startIndex">Start index.</param>
		/// <param name="endIndex">End index.</param>
		/// <param name="userId">The user id.</param>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <param name="startDate">The start date.</param>
		/// <param name="endDate">The end date.</param>
		/// <param name="campaignName">Name of the campaign.</param>
		/// <returns></returns>
		public CampaignCollection GetCampaignsByBulkEmailTypeAndSortingFilteringParameters(
			string bulkEmailTypeIds, CampaignArchiveListSortBy sortBy,
			CampaignArchiveListSortOrder sortOrder, bool isUserSpecific,
			int startIndex, int endIndex, int userId, int? campaignTypeId,
			DateTime? startDate, DateTime? endDate, string campaignName)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignsByBulkEmailTypeAndSortingFilteringParameters(bulkEmailTypeIds,
				sortBy, sortOrder, isUserSpecific, startIndex, endIndex, userId, campaignTypeId,
				startDate, endDate, campaignName);
		}

		/// <summary>
		/// Gets the type of the campaign types by bulk email type ids.
		/// </summary>
		/// <param name="bulkEmailTypeIds">The bulk email type ids.</param>
		/// <returns></returns>
		public CampaignTypeCollection GetCampaignTypesByBulkEmailTypeIds(string bulkEmailTypeIds)
		{
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			return campaignTypeDao.GetCampaignTypesByBulkEmailTypeIds(bulkEmailTypeIds);
		}

		/// <summary>
		/// Gets the mail addresses.
		/// </summary>
		/// <param name="emails">The emails.</param>
		/// <returns></returns>
		public MailAddressCollection GetMailAddresses(EmailCollection emails)
		{
			MailAddressCollection mailAddressCollection = new MailAddressCollection();

			foreach (Email email in emails)
			{
				// The MailAddress constructor throws on a null, empty or malformed address, so one
				// bad address fails the whole collection.
				mailAddressCollection.Add(new MailAddress(email.EmailAddress));
			}
			return mailAddressCollection;
		}

		/// <summary>
		/// Gets the campaign deploy time.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		/// <returns></returns>
		public DateTime? GetUniversalCampaignScheduleTime(Campaign campaign)
		{
			DateTime? scheduledDate = null;
			DateTime? universalTime = null;

			// A rescheduled date always takes precedence over the original scheduled date. The
			// same rule is repeated in every notification method below.
			if (campaign.CampaignRescheduledDate != null)
			{
				scheduledDate = campaign.CampaignRescheduledDate;
			}
			else
			{
				scheduledDate = campaign.CampaignScheduledDate;
			}

			if (scheduledDate != null)
			{
				SchedulerService schedulerService = ServiceFactory.CreateService<SchedulerService>();
				CampaignType campaignType = GetCampaignType(campaign.CampaignTypeId);

				if (campaignType.ScheduleId.HasValue)
				{
					Schedule schedule = schedulerService.GetSchedule(campaignType.ScheduleId.Value);
					// This assumes the campaign type exists and its schedule can be loaded.
					// campaignType or schedule being null throws. With no ScheduleId, the method
					// returns null even when a date is set.
					universalTime = TimeZoneInfo.ConvertTimeToUtc(scheduledDate.Value,
						TimeZoneInfo.FindSystemTimeZoneById(schedule.TimeZoneId));
				}
			}
			return universalTime;
		}

		/// <summary>
		/// Gets the campaigns.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="status">The status.</param>
		/// <returns></returns>
		public CampaignCollection GetCampaigns(int siteId, CampaignStatus status)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignsBySiteAndStatus(siteId, status);
		}

		/// <summary>
		/// Gets the campaign recipients for campaigns.
		/// </summary>
		/// <param name="status">The status.</param>
		/// <param name="siteId">The site id.</param>
		/// <returns></returns>
		public CampaignRecipientCollection GetCampaignRecipientsForCampaigns(CampaignStatus status, int siteId)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			return campaignRecipientDao.GetCampaignRecipientsForCampaigns(status, siteId);
		}

		/// <summary>
		/// Gets the template pane content.
		/// </summary>
		/// <param name="contentType">Type of the content.</param>
		/// <param name="contentId">The content id.</param>
		/// <param name="emailTemplateId">The email template id.</param>
		/// <param name="pane">The pane.</param>
		/// <returns></returns>
		public CampaignContent GetTemplatePaneContent(ContentType contentType, int contentId, int emailTemplateId, string pane)
		{
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();
			return campaignContentDao.GetTemplatePaneContent(contentType, contentId, emailTemplateId, pane);
		}

		/// <summary>
		/// This overload filters by site, optional status, bulk e-mail type and optional private
		/// flag, and returns the DAO result unchanged.
		/// </summary>
		public CampaignCollection GetCampaigns(int siteId, CampaignStatus? filterCampaignStatus, int filterBulkEmailTypeId, bool? isPrivate)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaigns(siteId, filterCampaignStatus, filterBulkEmailTypeId, isPrivate);
		}

		/// <summary>
		/// Gets the campaign owner mail addresses.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		/// <returns></returns>
		public MailAddressCollection GetCampaignOwnerEmailAddresses(Campaign campaign)
		{
			MailAddressCollection to = null;
			EmailCollection campaignOwnerEmails = GetCampaignOwnerEmails(campaign.Id);
			// Null and empty results are logged differently. Null means no owners, and an empty
			// collection means the owners have no addresses. Both return null to the caller.
			if (campaignOwnerEmails == null)
			{
				Log.Information("No owners defined for bulk email campaign : " + campaign.Name);
			}
			else if (campaignOwnerEmails.Count == 0)
			{
				Log.Information("Bulk email campaign : " + campaign.Name + " owners does not have email addresses.");
			}
			else
			{
				to = GetMailAddresses(campaignOwnerEmails);
			}
			return to;
		}

		/// <summary>
		/// Gets the segment field.
		/// </summary>
		/// <param name="segmentId">The segment id.</param>
		/// <returns></returns>
		public SegmentField GetSegmentField(int segmentId)
		{
			ISegmentFieldDao segmentFieldDao = DaoFactory.CreateDao<ISegmentFieldDao>();
			return segmentFieldDao.GetById(segmentId);
		}

		/// <summary>
		/// Gets the segment condition.
		/// </summary>
		/// <param name="segmentConditionId">The segment condition id.</param>
		/// <returns></returns>
		public SegmentCondition GetSegmentCondition(int segmentConditionId)
		{
			ISegmentConditionDao segmentConditionDao = DaoFactory.CreateDao<ISegmentConditionDao>();
			return segmentConditionDao.GetById(segmentConditionId);
		}

		/// <summary>
		/// Gets the campaign recipients.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public CampaignRecipientCollection GetCampaignRecipients(int campaignId)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			return campaignRecipientDao.GetCampaignRecipientsByCampaignId(campaignId);
		}

		/// <summary>
		/// Gets the campaign recipients with paging.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="statuses">The statuses.</param>
		/// <param name="startIndex">Start index.</param>
		/// <param name="endIndex">End index.</param>
		/// <returns></returns>
		public CampaignRecipientCollection GetCampaignRecipientsWithPaging(
			int campaignId, string statuses, int startIndex, int endIndex)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			return campaignRecipientDao.GetCampaignRecipientsWithPaging(campaignId,
				statuses, startIndex, endIndex);
		}

		/// <summary>
		/// Gets the clicked campaign recipients with paging.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="link">The link.</param>
		/// <param name="startIndex">Start index.</param>
		/// <param name="endIndex">End index.</param>
		/// <returns></returns>
		public CampaignRecipientCollection GetClickedCampaignRecipientsWithPaging(
			int campaignId, string link, int startIndex, int endIndex)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			return campaignRecipientDao.GetClickedCampaignRecipients(campaignId,
				link, startIndex, endIndex);
		}

		/// <summary>
		/// Gets the schedule.
		/// </summary>
		/// <param name="scheduleId">The schedule id.</param>
		/// <returns></returns>
		private Schedule GetSchedule(int scheduleId)
		{
			IScheduleDao scheduleDao = DaoFactory.CreateDao<IScheduleDao>();
			return scheduleDao.GetById(scheduleId);
		}

		/// <summary>
		/// Gets the schedule detail.
		/// </summary>
		/// <param name="scheduleId">The schedule id.</param>
		/// <returns></returns>
		public string GetScheduleDetail(int scheduleId)
		{
			SchedulerService schedulerService = ServiceFactory.CreateService<SchedulerService>();

			Schedule schedule = schedulerService.GetSchedule(scheduleId);
			string scheduleDetail = string.Empty;

			if (schedule != null)
			{
				// Unknown schedule types, and a missing schedule, give an empty string.
				switch (schedule.ScheduleType)
				{
					case ScheduleType.Onetime:
						OnetimeSchedule onetimeSchedule = GetOnetimeSchedule(schedule.Id);
						// The date is shown with "hh", a 12-hour clock with no AM/PM marker.
						scheduleDetail = String.Format(CultureInfo.InvariantCulture,
							"One time schedule on {0}", onetimeSchedule.DateTime
							.ToString("MM/dd/yy hh:mm", CultureInfo.InvariantCulture));
						break;

					case ScheduleType.Daily:
						DailySchedule dailySchedule = GetDailySchedule(schedule.Id);
						scheduleDetail = string.Format(CultureInfo.InvariantCulture,
							"Daily schedule, every {0} days.", dailySchedule.RecurrenceInterval);
						break;

					case ScheduleType.Weekly:
						WeeklySchedule weeklySchedule = GetWeeklySchedule(schedule.Id);
						scheduleDetail = string.Format(CultureInfo.InvariantCulture,
							"Weekly schedule, every {0} weeks on {1}.",
							weeklySchedule.RecurrenceInterval, weeklySchedule.Weekday);
						break;

					case ScheduleType.Monthly:
						MonthlySchedule monthlySchedule = GetMonthlySchedule(schedule.Id);
						scheduleDetail = string.Format(CultureInfo.InvariantCulture,
							"Monthly schedule, every {0} months on {1}.",
							monthlySchedule.RecurrenceInterval, monthlySchedule.Day
							.ToString(CultureInfo.InvariantCulture));
						break;
				}
			}

			return scheduleDetail;
		}

		/// <summary>
		/// Gets the campaign statistic information list.
		/// </summary>
		/// <param name="campaignStatistics">The campaign statistics.</param>
		/// <returns></returns>
		public CampaignStatisticInformationCollection GetCampaignStatisticInformationList(
			CampaignStatisticCollection campaignStatistics)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			CampaignStatisticInformationCollection campaignStatisticInformationList =
				new CampaignStatisticInformationCollection();

			if (campaignStatistics != null)
			{
				foreach (CampaignStatistic campaignStatistic in campaignStatistics)
				{
					CampaignStatisticInformation campaignStatisticInformation =
						new CampaignStatisticInformation();
					Campaign campaign = campaignDao.GetById(campaignStatistic.CampaignId);
					campaignStatisticInformation.Campaign = campaign;
					// The rescheduled date takes precedence, falling back to the scheduled date.
					campaignStatisticInformation.DeployDate =
						(campaign.CampaignRescheduledDate ?? campaign.CampaignScheduledDate).GetValueOrDefault();
					campaignStatisticInformation.CampaignType =
						campaignTypeDao.GetById(campaign.CampaignTypeId);

					double clickThroughRate = 0;
					// Click-through and unsubscribe rates are divided by opens and stay 0 when
					// there are none. For example, 30 clicks and 120 opens give 0.25.
					if (Convert.ToDouble(campaignStatistic.Opens) > 0)
					{
						clickThroughRate = Convert.ToDouble(campaignStatistic.Clicks) /
							Convert.ToDouble(campaignStatistic.Opens);
					}
					campaignStatisticInformation.ClickThroughRate = clickThroughRate;

					// Open and bounce rates divide by EmailsSent with no guard. With doubles, 0
					// sent gives NaN or Infinity rather than an exception.
					double openRate = Convert.ToDouble(campaignStatistic.Opens)
						/ Convert.ToDouble(campaignStatistic.EmailsSent);
					campaignStatisticInformation.OpenRate = openRate;

					double bounceRate = Convert.ToDouble((campaignStatistic.HardBounces +
						campaignStatistic.SoftBounces)) / Convert.ToDouble(campaignStatistic.EmailsSent);
					campaignStatisticInformation.BounceRate = bounceRate;

					double unsubscribeRate = 0;
					if (Convert.ToDouble(campaignStatistic.Opens) > 0)
					{
						unsubscribeRate = Convert.ToDouble(campaignStatistic.Unsubscribes) /
							Convert.ToDouble(campaignStatistic.Opens);
					}
					campaignStatisticInformation.UnsubscribeRate = unsubscribeRate;

					campaignStatisticInformation.TotalSent = campaignStatistic.EmailsSent;

					campaignStatisticInformationList.Add(campaignStatisticInformation);
				}
				campaignStatisticInformationList.TotalCount = campaignStatistics.TotalCount;
			}
			else
			{
				// A null statistics collection yields an empty result with TotalCount 0.
				campaignStatisticInformationList.TotalCount = 0;
			}

			return campaignStatisticInformationList;
		}

		/// <summary>
		/// Gets the segment additional emails.
		/// </summary>
		/// <param name="segmentId">The segment id.</param>
		/// <param name="startIndex">Start index.</param>
		/// <param name="endIndex">End index.</param>
		/// <param name="sortBy">The sort by.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <returns></returns>
		public SegmentAdditionalEmailCollection GetSegmentAdditionalEmails(int segmentId,
			int startIndex, int endIndex, string sortBy, string sortOrder)
		{
			ISegmentAdditionalEmailDao segmentAdditionalEmailDao =
				DaoFactory.CreateDao<ISegmentAdditionalEmailDao>();
			return segmentAdditionalEmailDao
				.GetSegmentAdditionalEmailsBySegment(segmentId, startIndex,
				endIndex, sortBy, sortOrder);
		}

		/// <summary>
		/// Gets the segment additional email.
		/// </summary>
		/// <param name="segmentAdditionalEmailId">The segment additional email id.</param>
		/// <returns></returns>
		public SegmentAdditionalEmail GetSegmentAdditionalEmail(int segmentAdditionalEmailId)
		{
			ISegmentAdditionalEmailDao segmentAdditionalEmailDao =
				DaoFactory.CreateDao<ISegmentAdditionalEmailDao>();
			return segmentAdditionalEmailDao.GetById(segmentAdditionalEmailId);
		}

		/// <summary>
		/// Gets the segment additional emails by segment.
		/// </summary>
		/// <param name="segmentId">The segment id.</param>
		/// <returns></returns>
		public SegmentAdditionalEmailCollection GetSegmentAdditionalEmailsBySegment(int segmentId)
		{
			ISegmentAdditionalEmailDao segmentAdditionalEmailDao =
				DaoFactory.CreateDao<ISegmentAdditionalEmailDao>();
			return segmentAdditionalEmailDao.GetSegmentAdditionalEmailsBySegment(segmentId);
		}

		/// <summary>
		/// Gets the segment.
		/// </summary>
		/// <param name="segmentId">The segment id.</param>
		/// <returns></returns>
		public Segment GetSegment(int segmentId)
		{
			ISegmentDao segmentDao = DaoFactory.CreateDao<ISegmentDao>();
			return segmentDao.GetById(segmentId);
		}

		/// <summary>
		/// Gets the segments by site id filtering and paging.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="startIndex">Start index.</param>
		/// <param name="endIndex">End index.</param>
		/// <param name="segmentName">Name of the segment.</param>
		/// <param name="segmentTypeId">The segment type id.</param>
		/// <param name="sortBy">The sort by.</param>
		/// <param name="sortOrder">The sort order.</param>
		/// <param name="campaignStatus">if set to <c>true</c> [status].</param>
		/// <returns></returns>
		public SegmentCollection GetSegmentsBySiteIdFilteringAndPaging(int siteId,
			int startIndex, int endIndex, string segmentName, int? segmentTypeId,
			string sortBy, string sortOrder, int campaignStatus)
		{
			ISegmentDao segmentDao = DaoFactory.CreateDao<ISegmentDao>();
			return segmentDao.GetSegmentsBySiteIdFilteringAndPaging(siteId, startIndex,
				endIndex, segmentName, segmentTypeId, sortBy, sortOrder, campaignStatus);
		}

		/// <summary>
		/// Gets the campaign segments.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public CampaignSegmentCollection GetCampaignSegments(int campaignId)
		{
			ICampaignSegmentDao campaignSegmentDao = DaoFactory.CreateDao<ICampaignSegmentDao>();
			return campaignSegmentDao.GetCampaignSegmentsByCampaignId(campaignId);
		}

		/// <summary>
		/// Gets the campaign segments by campaign id and type.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="type">Type of the segment.</param>
		/// <returns></returns>
		public CampaignSegmentCollection GetCampaignSegmentsByCampaignIdAndType(int campaignId, SegmentType type)
		{
			ICampaignSegmentDao campaignSegmentDao = DaoFactory.CreateDao<ICampaignSegmentDao>();
			return campaignSegmentDao.GetCampaignSegmentsByCampaignIdAndType(campaignId, type);
		}

		/// <summary>
		/// Gets the campaign recipient click urls.
		/// </summary>
		/// <param name="campaignRecipientId">The campaign recipient id.</param>
		/// <returns></returns>
		public CampaignRecipientClickUrlCollection GetCampaignRecipientClickUrls(int campaignRecipientId)
		{
			ICampaignRecipientClickUrlDao campaignRecipientClickUrlDao =
				DaoFactory.CreateDao<ICampaignRecipientClickUrlDao>();
			return campaignRecipientClickUrlDao.GetClickUrlsForRecipient(campaignRecipientId);
		}

		/// <summary>
		/// Gets the campaign content data by campaign id.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="contentId">The content id.</param>
		/// <param name="contentType">Type of the content.</param>
		/// <returns></returns>
		public CampaignContentDataCollection GetCampaignContentDataByCampaignIdContentIdContentType(int campaignId, int contentId,
			ContentType contentType)
		{
			ICampaignContentDataDao campaignContentDataDao = DaoFactory.CreateDao<ICampaignContentDataDao>();
			return campaignContentDataDao.GetCampaignContentDataByCampaignIdContentIdContentType(campaignId, contentId, contentType);
		}

		/// <summary>
		/// Gets the type of the campaigns by site id campaign.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <param name="contentId">The content id.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <returns></returns>
		public CampaignCollection GetCampaignsBySiteIdCampaignTypeContentId(int siteId,
			int campaignTypeId, int contentId, int pageSize, int pageIndex)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignsBySiteIdCampaignTypeContentId(siteId,
				campaignTypeId, contentId, pageSize, pageIndex);
		}

		/// <summary>
		/// Gets the type of the campaigns by site id campaign filtered.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <param name="contentId">The content id.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <param name="filterContentType">Type of the filter content.</param>
		/// <returns></returns>
		public CampaignCollection GetCampaignsBySiteIdCampaignTypeFilteredContentId(int siteId,
			int campaignTypeId, int contentId, int pageSize, int pageIndex,
			string filterContentType)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignsBySiteIdCampaignTypeFilteredContentId(siteId,
				campaignTypeId, contentId, pageSize, pageIndex, filterContentType);
		}

		/// <summary>
		/// Gets the type of the campaigns by site id campaign.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <param name="contentGroupId">The content group id.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <returns></returns>
		public CampaignCollection GetCampaignsBySiteIdCampaignTypeContentGroupId(int siteId,
			int campaignTypeId, int contentGroupId, int pageSize, int pageIndex)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignsBySiteIdCampaignTypeContentGroupId(siteId,
				campaignTypeId, contentGroupId, pageSize, pageIndex);
		}

		/// <summary>
		/// Gets the campaign with vendor associated contents by site id vendor id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="vendorId">The vendor id.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <returns></returns>
		public CampaignCollection GetCampaignWithVendorAssociatedContentsBySiteIdVendorId(int siteId,
			int vendorId, int pageSize, int pageIndex)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignWithVendorAssociatedContentsBySiteIdVendorId(siteId,
				vendorId, pageSize, pageIndex);
		}

		/// <summary>
		/// Gets the campaigns vendor specific by vendor id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="vendorId">The vendor id.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <returns></returns>
		public CampaignCollection GetCampaignsVendorSpecificByVendorId(int siteId,
			int vendorId, int pageSize, int pageIndex)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignVendorSpecificByVendorId(siteId,
				vendorId, pageSize, pageIndex);
		}

		/// <summary>
		/// Gets the campaigns ordered by scheduled date.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="vendorId">The vendor id.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <returns></returns>
		public CampaignCollection GetCampaignsOrderedByScheduledDate(int siteId,
			int vendorId, int pageSize, int pageIndex)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignsOrderedByScheduledDate(siteId,
				vendorId, pageSize, pageIndex);
		}

		/// <summary>
		/// Gets the filtered vendor related campaigns.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="vendorId">The vendor id.</param>
		/// <param name="startDate">The start date.</param>
		/// <param name="endDate">The end date.</param>
		/// <param name="pageSize">Size of the page.</param>
		/// <param name="pageIndex">Index of the page.</param>
		/// <returns></returns>
		public CampaignCollection GetFilteredVendorRelatedCampaigns(int siteId,
			int vendorId, DateTime? startDate, DateTime? endDate, int pageSize,
			int pageIndex)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetFilteredVendorRelatedCampaigns(siteId, vendorId,
				startDate, endDate, pageSize, pageIndex);
		}

		/// <summary>
		/// Gets the campaign recipients for related campaigns.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="startIndex">Start index.</param>
		/// <param name="endIndex">End index.</param>
		/// <returns></returns>
		public CampaignRecipientCollection GetCampaignRecipientsForRelatedCampaigns(int siteId, int campaignId,
			int startIndex, int endIndex)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			return campaignRecipientDao.GetCampaignRecipientsForRelatedCampaigns(siteId, campaignId, startIndex, endIndex);
		}

		/// <summary>
		/// Gets the campaign recipients by status.
		/// </summary>
		/// <param name="status">The status.</param>
		/// <returns></returns>
		public CampaignRecipientCollection GetCampaignRecipientsByStatus(CampaignRecipientStatus status)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			return campaignRecipientDao.GetCampaignRecipientsByStatus(status);
		}

		/// <summary>
		/// Gets the campaign statistics.
		/// </summary>
		/// <param name="parameters">The parameters.</param>
		/// <returns></returns>
		public CampaignStatisticCollection GetCampaignStatistics(CampaignStatisticsQueryParameter parameters)
		{
			ICampaignStatisticDao campaignStatisticsDao = DaoFactory.CreateDao<ICampaignStatisticDao>();
			return campaignStatisticsDao.GetCampaignStatistics(parameters);
		}

		/// <summary>
		/// Gets the campaign log.
		/// </summary>
		/// <param name="campaignLogId">The campaign log id.</param>
		/// <returns></returns>
		public CampaignLog GetCampaignLog(int campaignLogId)
		{
			ICampaignLogDao campaignLogDao = DaoFactory.CreateDao<ICampaignLogDao>();
			return campaignLogDao.GetById(campaignLogId);
		}

		/// <summary>
		/// Gets the campaign logs by campaign id.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public CampaignLogCollection GetCampaignLogsByCampaignId(int campaignId)
		{
			ICampaignLogDao campaignLogDao = DaoFactory.CreateDao<ICampaignLogDao>();
			return campaignLogDao.GetCampaignLogsByCampaignId(campaignId);
		}

		/// <summary>
		/// Gets the campaign logs by campaign id and severity.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="severity">The severity.</param>
		/// <returns></returns>
		public CampaignLogCollection GetCampaignLogsByCampaignIdAndSeverity(int campaignId, string severity)
		{
			ICampaignLogDao campaignLogDao = DaoFactory.CreateDao<ICampaignLogDao>();
			return campaignLogDao.GetCampaignLogsByCampaignIdAndSeverity(campaignId, severity);
		}

		/// <summary>
		/// This passes the site and paging to the DAO's soft-deleted campaign query.
		/// </summary>
		public CampaignCollection GetSoftDeletedCampaigns(int siteId,
					int pageSize, int pageIndex)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetSoftDeletedCampaigns(siteId, pageSize, pageIndex);
		}
		#endregion

		#region Delete
		/// <summary>
		/// Deletes the type of the campaign.
		/// </summary>
		/// <param name="campaignTypeId">The campaign type id.</param>
		public void DeleteCampaignType(int campaignTypeId)
		{
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();
			ICampaignTypeEmailTemplateDao campaignTypeEmailTemplateDao =
				DaoFactory.CreateDao<ICampaignTypeEmailTemplateDao>();
			ICampaignTypeContentGroupDao campaignTypeContentGroupDao =
				DaoFactory.CreateDao<ICampaignTypeContentGroupDao>();
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			IScheduleDao scheduleDao = DaoFactory.CreateDao<IScheduleDao>();

			// The campaign type is read outside the transaction and assumed to exist. A missing id
			// throws at the ScheduleId check.
			CampaignType campaignType = campaignTypeDao.GetById(campaignTypeId);
			Schedule schedule = null;

			// Children are deleted in dependency order: content, template links and content
			// groups, then the type-specific schedule row, then the campaign type, and the
			// schedule row last. The campaign type still refers to the schedule until it is itself
			// deleted.
			using (TransactionScope scope = new TransactionScope())
			{
				campaignContentDao.DeleteCampaignContent(ContentType.CampaignType,
					campaignTypeId);
				campaignTypeEmailTemplateDao.DeleteCampaignTypeEmailTemplatesByCampaignTypeId(
					campaignTypeId);
				campaignTypeContentGroupDao.DeleteCampaignTypeContentGroupsByCampaignTypeId(
					campaignTypeId);

				if (campaignType.ScheduleId.HasValue)
				{
					// The schedule row is loaded inside the transaction because the type-specific
					// delete needs its ScheduleType.
					schedule = scheduleDao.GetById(Convert.ToInt32(campaignType.ScheduleId, CultureInfo.InvariantCulture));
					DeleteScheduleTypeByScheduleId(schedule);
				}

				campaignTypeDao.DeleteById(campaignTypeId);

				if (campaignType.ScheduleId.HasValue)
				{
					// The schedule row goes only after the campaign type that references it has
					// been deleted.
					scheduleDao.DeleteById(schedule.Id);
				}

				scope.Complete();
			}
		}

		/// <summary>
		/// Deletes the type of the schedule.
		/// </summary>
		/// <param name="schedule">The schedule.</param>
		public void DeleteScheduleTypeByScheduleId(Schedule schedule)
		{
			// Schedules that are not saved yet (Id 0 or less) have no type-specific row, so
			// nothing is deleted.
			if (schedule.Id > 0)
			{
				switch (schedule.ScheduleType)
				{
					case ScheduleType.Onetime:
						IOnetimeScheduleDao onetimeScheduleDao =
							DaoFactory.CreateDao<IOnetimeScheduleDao>();
						onetimeScheduleDao.DeleteOnetimeSchedule(schedule.Id);
						break;

					case ScheduleType.Daily:
						IDailyScheduleDao dailyScheduleDao =
							DaoFactory.CreateDao<IDailyScheduleDao>();
						dailyScheduleDao.DeleteDailySchedule(schedule.Id);
						break;

					case ScheduleType.Weekly:
						IWeeklyScheduleDao weeklyScheduleDao =
							DaoFactory.CreateDao<IWeeklyScheduleDao>();
						weeklyScheduleDao.DeleteWeeklySchedule(schedule.Id);
						break;

					case ScheduleType.Monthly:
						IMonthlyScheduleDao monthlyScheduleDao =
							DaoFactory.CreateDao<IMonthlyScheduleDao>();
						monthlyScheduleDao.DeleteMonthlySchedule(schedule.Id);
						break;
				}
			}
		}

		/// <summary>
		/// Deletes the campaign.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		public void DeleteCampaign(int campaignId)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();
			ICampaignContentDataDao campaignContentDataDao = DaoFactory.CreateDao<ICampaignContentDataDao>();
			ICampaignUserDao campaignUserDao = DaoFactory.CreateDao<ICampaignUserDao>();
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			ICampaignSegmentDao campaignSegmentDao = DaoFactory.CreateDao<ICampaignSegmentDao>();
			ICampaignStatisticDao campaignStatisticDao = DaoFactory.CreateDao<ICampaignStatisticDao>();
			ICampaignRecipientClickUrlDao campaignRecipientClickUrlDao = DaoFactory.CreateDao<ICampaignRecipientClickUrlDao>();
			ICampaignLogDao campaignLogDao = DaoFactory.CreateDao<ICampaignLogDao>();
			SiteService siteService = ServiceFactory.CreateService<SiteService>();
			ContentService contentService = ServiceFactory.CreateService<ContentService>();

			using (TransactionScope scope = new TransactionScope())
			{
				// Delete associated Vendor Campaign
				ContentToContentCollection contentToContentCollection = contentService.GetContentToContentCollection(ContentType.Vendor,
					ContentType.Campaign, campaignId.ToString(CultureInfo.InvariantCulture));

				// A vendor link is removed only when exactly one exists. With zero links, or more
				// than one, none are deleted.
				if (contentToContentCollection != null && contentToContentCollection.Count == 1)
				{
					contentService.DeleteContentToContent(contentToContentCollection[0]);
				}

				// Delete campaign content
				campaignContentDao.DeleteCampaignContent(ContentType.Campaign,
					campaignId);

				//Delete campaign content datas
				campaignContentDataDao.DeleteCampaignContentData(campaignId);

				//Delete campaign users
				campaignUserDao.DeleteCampaignUser(campaignId);

				//Delete campaign recipeint click urls
				campaignRecipientClickUrlDao.DeleteRecipientClickUrlsByCampaignId(campaignId);

				//Delete campaign recipients
				campaignRecipientDao.DeleteCampaignRecipientsForCampaign(campaignId);

				//Delete campaign segments
				campaignSegmentDao.DeleteCampaignSegmentsByCampaignId(campaignId);

				//Delete campaign final statistic
				campaignStatisticDao.DeleteCampaignStatisticByCampaignId(campaignId);

				//Delete Campaign logs
				campaignLogDao.DeleteCampaignLogsByCampaignId(campaignId);

				FixedUrl campaignFixedUrl = siteService.GetFixedUrl(ContentType.Campaign, campaignId);

				// Legacy fixed URLs are removed before the fixed URL they refer to, and the
				// campaign row goes last, after every row that references it.
				if (campaignFixedUrl != null)
				{
					//Delete Legacy fixed url
					siteService.DeleteLegacyFixedUrls(campaignFixedUrl.Id);

					//Delete Campaign fixed url
					siteService.DeleteFixedUrl(campaignFixedUrl.Id);
				}

				//Delete campaign
				campaignDao.DeleteById(campaignId);

				scope.Complete();
			}
		}

		/// <summary>
		/// Deletes the campaign content data.
		/// </summary>
		/// <param name="campaignContentDataId">The campaign content data id.</param>
		public void DeleteCampaignContentData(int campaignContentDataId)
		{
			ICampaignContentDataDao campaignContentDataDao = DaoFactory.CreateDao<ICampaignContentDataDao>();
			campaignContentDataDao.DeleteById(campaignContentDataId);
		}

		/// <summary>
		/// Deletes the email template and pane.
		/// </summary>
		/// <param name="templateId">The template id.</param>
		public void DeleteEmailTemplateAndPane(int templateId)
		{
			using (TransactionScope scope = new TransactionScope())
			{
				// Content that references the template is removed for both campaign types and
				// campaigns before its panes and the template itself.
				DeleteCampaignContentOfTemplate(ContentType.CampaignType, templateId);
				DeleteCampaignContentOfTemplate(ContentType.Campaign, templateId);

				IEmailTemplatePaneDao emailTemplatePaneDao = DaoFactory.
					CreateDao<IEmailTemplatePaneDao>();
				emailTemplatePaneDao.DeleteEmailTemplatePanes(templateId);

				IEmailTemplateDao emailTemplateDao = DaoFactory.
					CreateDao<IEmailTemplateDao>();
				emailTemplateDao.DeleteById(templateId);

				scope.Complete();
			}
		}

		/// <summary>
		/// Deletes the campaign content of template.
		/// </summary>
		/// <param name="contentType">Type of the content.</param>
		/// <param name="templateId">The template id.</param>
		public void DeleteCampaignContentOfTemplate(ContentType contentType, int templateId)
		{
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();
			campaignContentDao.DeleteCampaignContentOfTemplate(contentType,
				templateId);
		}

		/// <summary>
		/// Deletes the campaign schedule.
		/// </summary>
		/// <param name="campaignScheduleId">The campaign schedule id.</param>
		public void DeleteCampaignSchedule(int campaignScheduleId)
		{
			IScheduleDao scheduleDao = DaoFactory.CreateDao<IScheduleDao>();
			scheduleDao.DeleteById(campaignScheduleId);
		}

		/// <summary>
		/// Deletes the campaign type content group.
		/// </summary>
		/// <param name="contentGroupId">The content group id.</param>
		public void DeleteCampaignTypeContentGroup(int contentGroupId)
		{
			ICampaignTypeContentGroupDao campaignTypeContentGroupDao =
				DaoFactory.CreateDao<ICampaignTypeContentGroupDao>();
			campaignTypeContentGroupDao.DeleteById(contentGroupId);
		}

		/// <summary>
		/// Deletes the weekly schedules.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteWeeklySchedules(int siteId)
		{
			IWeeklyScheduleDao weeklyScheduleDao = DaoFactory.CreateDao<IWeeklyScheduleDao>();
			weeklyScheduleDao.DeleteWeeklySchedules(siteId);
		}

		/// <summary>
		/// Deletes the content group by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignTypeContentGroupsBySiteId(int siteId)
		{
			ICampaignTypeContentGroupDao campaignTypeContentGroupDao =
				DaoFactory.CreateDao<ICampaignTypeContentGroupDao>();
			campaignTypeContentGroupDao.DeleteCampaignTypeContentGroupsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the campaign users.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignUsers(int siteId)
		{
			ICampaignUserDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignUserDao>();
			campaignRecipientDao.DeleteCampaignUsers(siteId);
		}

		/// <summary>
		/// Deletes the campaign statistic by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignStatisticBySiteId(int siteId)
		{
			ICampaignStatisticDao campaignStatisticDao = DaoFactory.CreateDao<ICampaignStatisticDao>();
			campaignStatisticDao.DeleteCampaignStatisticsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the campaign contents.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignContents(int siteId)
		{
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();
			campaignContentDao.DeleteCampaignContentBySiteIdList(siteId);
		}

		/// <summary>
		/// Deletes the bulk email type field by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteBulkEmailTypeFieldBySiteId(int siteId)
		{
			IBulkEmailTypeFieldDao bulkEmailTypeFieldDao =
				DaoFactory.CreateDao<IBulkEmailTypeFieldDao>();
			bulkEmailTypeFieldDao.DeleteBulkEmailTypeFieldBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the campaign content data by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignContentDataBySiteId(int siteId)
		{
			ICampaignContentDataDao campaignContentDataDao =
				DaoFactory.CreateDao<ICampaignContentDataDao>();
			campaignContentDataDao.DeleteCampaignContentDataList(siteId);
		}

		/// <summary>
		/// Deletes the email templates.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteEmailTemplates(int siteId)
		{
			IEmailTemplateDao emailTemplateDao =
				DaoFactory.CreateDao<IEmailTemplateDao>();
			emailTemplateDao.DeleteEmailTemplateList(siteId);
		}

		/// <summary>
		/// Deletes the campaign type email templates.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignTypeEmailTemplates(int siteId)
		{
			ICampaignTypeEmailTemplateDao campaignTypeEmailTemplateDao =
				DaoFactory.CreateDao<ICampaignTypeEmailTemplateDao>();
			campaignTypeEmailTemplateDao.DeleteCampaignTypeEmailTemplateList(siteId);
		}

		/// <summary>
		/// Deletes the bulk email lists.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteBulkEmailLists(int siteId)
		{
			IBulkEmailListDao bulkEmailListDao = DaoFactory.CreateDao<IBulkEmailListDao>();
			bulkEmailListDao.DeleteBulkEmailList(siteId);
		}

		/// <summary>
		/// Deletes the campaigns.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaigns(int siteId)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			campaignDao.DeleteCampaigns(siteId);
		}

		/// <summary>
		/// Deletes the campaign types.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignTypes(int siteId)
		{
			ICampaignTypeDao campaignTypeDao = DaoFactory.CreateDao<ICampaignTypeDao>();
			campaignTypeDao.DeleteCampaignTypes(siteId);
		}

		/// <summary>
		/// Deletes the type of the bulk email.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteBulkEmailTypes(int siteId)
		{
			IBulkEmailTypeDao bulkEmailTypeDao =
				DaoFactory.CreateDao<IBulkEmailTypeDao>();
			bulkEmailTypeDao.DeleteBulkEmailType(siteId);
		}

		/// <summary>
		/// Deletes the onetime schedules.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteOnetimeSchedules(int siteId)
		{
			IOnetimeScheduleDao onetimeScheduleDao =
				DaoFactory.CreateDao<IOnetimeScheduleDao>();
			onetimeScheduleDao.DeleteOnetimeScheduleBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the monthly schedules.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteMonthlySchedules(int siteId)
		{
			IMonthlyScheduleDao monthlyScheduleDao =
				DaoFactory.CreateDao<IMonthlyScheduleDao>();
			monthlyScheduleDao.DeleteMonthlyScheduleBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the daily schedules.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteDailySchedules(int siteId)
		{
			IDailyScheduleDao dailyScheduleDao =
				DaoFactory.CreateDao<IDailyScheduleDao>();
			dailyScheduleDao.DeleteDailyScheduleBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the email template panes.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteEmailTemplatePanes(int siteId)
		{
			IEmailTemplatePaneDao emailTemplatePaneDao =
				DaoFactory.CreateDao<IEmailTemplatePaneDao>();
			emailTemplatePaneDao.DeleteEmailTemplatePanesBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the campaign recipients by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignRecipientsBySiteId(int siteId)
		{
			ICampaignRecipientDao campaignRecipientDao =
				DaoFactory.CreateDao<ICampaignRecipientDao>();
			campaignRecipientDao.DeleteCampaignRecipientsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the campaign segments by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignSegmentsBySiteId(int siteId)
		{
			ICampaignSegmentDao campaignSegmentDao =
				DaoFactory.CreateDao<ICampaignSegmentDao>();
			campaignSegmentDao.DeleteCampaignSegmentsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the segments by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteSegmentsBySiteId(int siteId)
		{
			ISegmentDao segmentDao = DaoFactory.CreateDao<ISegmentDao>();
			segmentDao.DeleteSegmentsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the segment additional emails by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteSegmentAdditionalEmailsBySiteId(int siteId)
		{
			ISegmentAdditionalEmailDao segmentAdditionalEmailDao =
				DaoFactory.CreateDao<ISegmentAdditionalEmailDao>();
			segmentAdditionalEmailDao.DeleteSegmentAdditionalEmailsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the segment conditions by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteSegmentConditionsBySiteId(int siteId)
		{
			ISegmentConditionDao segmentConditionDao =
				DaoFactory.CreateDao<ISegmentConditionDao>();
			segmentConditionDao.DeleteSegmentConditionsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the segment fields by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteSegmentFieldsBySiteId(int siteId)
		{
			ISegmentFieldDao segmentFieldDao =
				DaoFactory.CreateDao<ISegmentFieldDao>();
			segmentFieldDao.DeleteSegmentFieldsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the bulk email type field.
		/// </summary>
		/// <param name="bulkEmailTypeFieldId">The bulk email type field id.</param>
		public void DeleteBulkEmailTypeField(int bulkEmailTypeFieldId)
		{
			IBulkEmailTypeFieldDao bulkEmailTypeFieldDao =
				DaoFactory.CreateDao<IBulkEmailTypeFieldDao>();
			bulkEmailTypeFieldDao.DeleteById(bulkEmailTypeFieldId);
		}

		/// <summary>
		/// Deletes the type of the bulk email type and field.
		/// </summary>
		/// <param name="bulkEmailTypeId">The bulk email type id.</param>
		public void DeleteBulkEmailTypeAndField(int bulkEmailTypeId)
		{
			using (TransactionScope scope = new TransactionScope())
			{
				// The fields are loaded inside the transaction so they are removed together with
				// the type. A failure leaves both in place.
				BulkEmailTypeFieldCollection bulkEmailTypeFields = GetBulkEmailTypeFields(bulkEmailTypeId);
				foreach (BulkEmailTypeField bulkEmailTypeField in bulkEmailTypeFields)
				{
					DeleteBulkEmailTypeField(bulkEmailTypeField.Id);
				}
				IBulkEmailTypeDao bulkEmailTypeDao = DaoFactory.CreateDao<IBulkEmailTypeDao>();
				bulkEmailTypeDao.DeleteById(bulkEmailTypeId);
				scope.Complete();
			}
		}

		/// <summary>
		/// Deletes the type of the schedule.
		/// </summary>
		/// <param name="schedule">The schedule.</param>
		public void DeleteScheduleType(Schedule schedule)
		{
			if (schedule.Id > 0)
			{
				IScheduleDao scheduleDao = DaoFactory.CreateDao<IScheduleDao>();
				Schedule dbSchedule = scheduleDao.GetById(schedule.Id);

				// Only a change of schedule type removes the old type-specific row. The same type
				// keeps its row, and the save that follows updates it.
				if (dbSchedule.ScheduleType != schedule.ScheduleType)
				{
					switch (dbSchedule.ScheduleType)
					{
						case ScheduleType.Onetime:
							IOnetimeScheduleDao onetimeScheduleDao =
								DaoFactory.CreateDao<IOnetimeScheduleDao>();
							onetimeScheduleDao.DeleteOnetimeSchedule(dbSchedule.Id);
							break;

						case ScheduleType.Daily:
							IDailyScheduleDao dailyScheduleDao =
								DaoFactory.CreateDao<IDailyScheduleDao>();
							dailyScheduleDao.DeleteDailySchedule(dbSchedule.Id);
							break;

						case ScheduleType.Weekly:
							IWeeklyScheduleDao weeklyScheduleDao =
								DaoFactory.CreateDao<IWeeklyScheduleDao>();
							weeklyScheduleDao.DeleteWeeklySchedule(dbSchedule.Id);
							break;

						case ScheduleType.Monthly:
							IMonthlyScheduleDao monthlyScheduleDao =
								DaoFactory.CreateDao<IMonthlyScheduleDao>();
							monthlyScheduleDao.DeleteMonthlySchedule(dbSchedule.Id);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Deletes the campaign user.
		/// </summary>
		/// <param name="campaignUserId">The campaign user id.</param>
		public void DeleteCampaignUser(int campaignUserId)
		{
			ICampaignUserDao campaignUserDao = DaoFactory.CreateDao<ICampaignUserDao>();
			campaignUserDao.DeleteById(campaignUserId);
		}

		/// <summary>
		/// Deletes the campaign recipient click urls.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignRecipientClickUrls(int siteId)
		{
			ICampaignRecipientClickUrlDao campaignRecipientClickUrlDao =
				DaoFactory.CreateDao<ICampaignRecipientClickUrlDao>();
			campaignRecipientClickUrlDao.DeleteClickUrlsForSite(siteId);
		}

		/// <summary>
		/// Deletes the campaign recipients.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignRecipients(int siteId)
		{
			ICampaignRecipientDao campaignRecipientDao =
				DaoFactory.CreateDao<ICampaignRecipientDao>();
			campaignRecipientDao.DeleteCampaignRecipientsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the email template pane.
		/// </summary>
		/// <param name="emailTemplatePaneId">The email template pane id.</param>
		public void DeleteEmailTemplatePane(int emailTemplatePaneId)
		{
			IEmailTemplatePaneDao emailTemplatePaneDao = DaoFactory.CreateDao<IEmailTemplatePaneDao>();
			emailTemplatePaneDao.DeleteById(emailTemplatePaneId);
		}

		/// <summary>
		/// Deletes the campaign content.
		/// </summary>
		/// <param name="campaignContentId">The campaign content id.</param>
		public void DeleteCampaignContent(int campaignContentId)
		{
			ICampaignContentDao campaignContentDao = DaoFactory.CreateDao<ICampaignContentDao>();
			campaignContentDao.DeleteById(campaignContentId);
		}

		/// <summary>
		/// Deletes the campaign segment.
		/// </summary>
		/// <param name="campaignSegmentId">The campaign segment id.</param>
		public void DeleteCampaignSegment(int campaignSegmentId)
		{
			ICampaignSegmentDao campaignSegmentDao = DaoFactory.CreateDao<ICampaignSegmentDao>();
			campaignSegmentDao.DeleteById(campaignSegmentId);
		}

		/// <summary>
		/// Deletes the campaign recipients for campaign.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		public void DeleteCampaignRecipientsForCampaign(int campaignId)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			campaignRecipientDao.DeleteCampaignRecipientsForCampaign(campaignId);
		}

		/// <summary>
		/// Deletes the segment additional email.
		/// </summary>
		/// <param name="segmentAdditionalEmailId">The segment additional email id.</param>
		public void DeleteSegmentAdditionalEmail(int segmentAdditionalEmailId)
		{
			ISegmentAdditionalEmailDao segmentAdditionalEmailDao =
				DaoFactory.CreateDao<ISegmentAdditionalEmailDao>();
			segmentAdditionalEmailDao.DeleteById(segmentAdditionalEmailId);
		}

		/// <summary>
		/// Deletes the segment.
		/// </summary>
		/// <param name="segmentId">The segment id.</param>
		public void DeleteSegment(int segmentId)
		{
			ISegmentDao segmentDao = DaoFactory.CreateDao<ISegmentDao>();
			ISegmentFieldDao segmentFieldDao = DaoFactory.CreateDao<ISegmentFieldDao>();
			ISegmentConditionDao segmentConditionDao = DaoFactory.CreateDao<ISegmentConditionDao>();
			ISegmentAdditionalEmailDao segmentAdditionalEmailDao =
				DaoFactory.CreateDao<ISegmentAdditionalEmailDao>();
			// The segment is read before the transaction and assumed to exist. A missing id throws
			// on segment.Type.
			Segment segment = GetSegment(segmentId);

			using (TransactionScope scope = new TransactionScope())
			{
				// Expression segments own fields and conditions, while inclusion and exclusion
				// segments own additional e-mails. Conditions are deleted before their fields. A
				// segment of any other type is left in place, and the transaction still completes.
				if (segment.Type == SegmentType.Expression)
				{
					segmentConditionDao.DeleteSegmentConditionBySegmentId(segmentId);
					segmentFieldDao.DeleteSegmentFieldBySegmentId(segmentId);
					segmentDao.DeleteById(segmentId);
				}
				else if (segment.Type ==
					SegmentType.Inclusion || segment.Type == SegmentType.Exclusion)
				{
					segmentAdditionalEmailDao.DeleteSegmentAdditionalEmailsBySegmentId(segmentId);
					segmentDao.DeleteById(segmentId);
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// Deletes the segment field.
		/// </summary>
		/// <param name="segmentFieldId">The segment field id.</param>
		public void DeleteSegmentField(int segmentFieldId)
		{
			ISegmentFieldDao segmentFieldDao = DaoFactory.CreateDao<ISegmentFieldDao>();
			ISegmentConditionDao segmentConditionDao = DaoFactory.CreateDao<ISegmentConditionDao>();

			using (TransactionScope scope = new TransactionScope())
			{
				// Conditions go before the field they belong to.
				segmentConditionDao.DeleteSegmentConditionBySegmentFieldId(segmentFieldId);
				segmentFieldDao.DeleteById(segmentFieldId);
				scope.Complete();
			}
		}

		/// <summary>
		/// Deletes the segment condition.
		/// </summary>
		/// <param name="segmentConditionId">The segment condition id.</param>
		public void DeleteSegmentCondition(int segmentConditionId)
		{
			ISegmentConditionDao segmentConditionDao = DaoFactory.CreateDao<ISegmentConditionDao>();
			segmentConditionDao.DeleteById(segmentConditionId);
		}

		/// <summary>
		/// Deletes the regions by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteRegionsBySiteId(int siteId)
		{
			IRegionDao regionDao = DaoFactory.CreateDao<IRegionDao>();
			regionDao.DeleteRegionsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes region locations by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteRegionLocationsBySiteId(int siteId)
		{
			IRegionLocationDao regionLocationDao = DaoFactory.CreateDao<IRegionLocationDao>();
			regionLocationDao.DeleteRegionLocationsBySiteId(siteId);
		}

		/// <summary>
		/// Deletes the campaign log.
		/// </summary>
		/// <param name="campaignLogId">Thecampaign log id.</param>
		public void DeleteCampaignLog(int campaignLogId)
		{
			ICampaignLogDao campaignLogDao = DaoFactory.CreateDao<ICampaignLogDao>();
			campaignLogDao.DeleteById(campaignLogId);
		}

		/// <summary>
		/// Deletes the campaign log by campaign id.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		public void DeleteCampaignLogByCampaignId(int campaignId)
		{
			ICampaignLogDao campaignLogDao = DaoFactory.CreateDao<ICampaignLogDao>();
			campaignLogDao.DeleteCampaignLogsByCampaignId(campaignId);
		}

		/// <summary>
		/// Deletes the campaign log by site id.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		public void DeleteCampaignLogBySiteId(int siteId)
		{
			ICampaignLogDao campaignLogDao = DaoFactory.CreateDao<ICampaignLogDao>();
			campaignLogDao.DeleteCampaignLogsBySiteId(siteId);
		}

		/// <summary>
		/// The deletion status is changed in place by the DAO. No child rows are removed, unlike
		/// DeleteCampaign.
		/// </summary>
		public void ToggleCampaignDeleteStatus(int campaignId,
			StatusType deleteStatus)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			campaignDao.ToggleCampaignDeleteStatus(campaignId, deleteStatus);
		}
		#endregion

		#region Process Template
		/// <summary>
		/// Processes the HTML template for the campaign.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public string ProcessHtmlTemplate(int campaignId)
		{
			Hashtable context = new Hashtable();
			string message = string.Empty;

			Campaign campaign = GetCampaign(campaignId);
			if (campaign != null)
			{
				SetContext(campaign, context);
				message = ProcessTemplate(campaign, campaign.HtmlTemplateId, context);
			}

			return message;
		}

		/// <summary>
		/// Processes the text template for the campaign.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public string ProcessTextTemplate(int campaignId)
		{
			Hashtable context = new Hashtable();
			string message = string.Empty;

			Campaign campaign = GetCampaign(campaignId);
			if (campaign != null)
			{
				SetContext(campaign, context);
				// A campaign without a text template gets an empty string. The context is still
				// built first.
				if (campaign.TextTemplateId.HasValue)
				{
					message = ProcessTemplate(campaign, campaign.TextTemplateId, context);
				}
			}

			return message;
		}

		/// <summary>
		/// Processes the email template. Change message where template is null.
		/// </summary>
		/// <param name="emailTemplateId">The email template id.</param>
		/// <returns></returns>
		public string ProcessEmailTemplate(int emailTemplateId)
		{
			string message = string.Empty;

			// The template is loaded twice, once here to test that it exists and again inside
			// ProcessingEmailTemplate. An id that is not found returns an empty string.
			if (GetEmailTemplate(emailTemplateId) != null)
			{
				message = ProcessingEmailTemplate(emailTemplateId);
			}

			return message;
		}

		/// <summary>
		/// Processes the template.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		/// <param name="templateId">The template id.</param>
		/// <param name="context">The context.</param>
		/// <returns></returns>
		private string ProcessTemplate(Campaign campaign,
			int? templateId, Hashtable context)
		{
			StringBuilder templateContents = new StringBuilder();

			if (templateId.HasValue)
			{
				EmailTemplate emailTemplate = GetEmailTemplate(templateId.Value);
				// The preheader marker is replaced on the loaded template object before it is
				// appended, so every later "[pane]" lookup and replacement works on text that
				// already has the campaign's preheader in place. A null PreHeaderText becomes an
				// empty string, so the marker never reaches the output.
				if (emailTemplate.Template.Contains(EmailPreHeaderPlaceHolderText))
				{
					emailTemplate.Template = emailTemplate.Template.Replace(EmailPreHeaderPlaceHolderText,
					campaign.PreHeaderText ?? string.Empty);
				}

				templateContents.Append(emailTemplate.Template);
				EmailTemplatePaneCollection panes = GetEmailTemplatePanes(templateId.Value);
				foreach (EmailTemplatePane pane in panes)
				{
					// Content stored against the campaign wins. Only when the campaign has none
					// for this template and pane does the campaign type's content for the same
					// pane apply.
					CampaignContent campaignContent = GetTemplatePaneContent(ContentType.Campaign,
					campaign.Id, emailTemplate.Id, pane.Pane);
					if (campaignContent == null)
					{
						campaignContent = GetTemplatePaneContent(
							ContentType.CampaignType, campaign.CampaignTypeId, emailTemplate.Id, pane.Pane);
					}
					if (campaignContent != null)
					{
						// Each pane works on its own shallow copy of the context, so adding "util"
						// here never collides with a key already added by an earlier pane. The
						// objects in it are still shared.
						Hashtable localContext = context.Clone() as Hashtable;

						Processor processor = new Processor();
						string processText = string.Empty;
						localContext.Add("util", new ScriptingContentHelper());
						// An empty or null pane body still replaces its "[pane]" marker, with an
						// empty string, so the marker does not stay in the output.
						if (!string.IsNullOrEmpty(campaignContent.Content))
						{
							try
							{
								processText = processor.Process(campaignContent.Content, localContext);
							}
							catch (TemplateProcessException ex)
							{
								// Template errors are rethrown as ServiceException with the
								// original kept as the inner exception. Processing stops at the
								// first failing pane, and no partial message is returned.
								throw new ServiceException(ex.Message, ex);
							}
						}

						// The exact pane name is tried first and the lower-case form only as a
						// fallback. A template holding both forms gets only the exact one
						// replaced. A pane with neither marker is processed but never inserted.
						if (emailTemplate.Template.Contains("[" + campaignContent.Pane + "]"))
						{
							templateContents.Replace("[" + campaignContent.Pane + "]", processText);
						}
						else if (emailTemplate.Template.Contains(
							"[" + campaignContent.Pane.ToLowerInvariant() + "]"))
						{
							templateContents.Replace(
								"[" + campaignContent.Pane.ToLowerInvariant() + "]", processText);
						}
					}
				}
			}

			return templateContents.ToString();
		}

		/// <summary>
		/// Processing the email template.
		/// </summary>
		/// <param name="templateId">The template id.</param>
		/// <returns></returns>
		private string ProcessingEmailTemplate(int templateId)
		{
			StringBuilder templateContents = new StringBuilder();

			// Template id 0 yields an empty string without a lookup.
			if (templateId != 0)
			{
				EmailTemplate emailTemplate = GetEmailTemplate(templateId);
				templateContents.Append(emailTemplate.Template);
			}

			return templateContents.ToString();
		}
		/// <summary>
		/// Sends the campaign status change email.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		/// <param name="user">User.</param>
		public void SendCampaignStatusChangeEmail(Campaign campaign, User user)
		{
			// This uses campaign.Id before the null check on campaign further down, so a null
			// campaign throws here.
			if (GetCampaignUsers(campaign.Id).Count > 0)
			{
				bool isSendMail = false;
				CampaignType campaignType = GetCampaignType(campaign.CampaignTypeId);
				EmailService emailService = ServiceFactory.CreateService<EmailService>();
				DateTime? universalTime = null;

				StringBuilder body = new StringBuilder();

				if (campaign != null && campaignType != null)
				{
					// This is to ensure we dont send email when campaign is created 
					// with default status set to created
					if (campaign.Status != 0 && campaign.Status != CampaignStatus.Archived)
					{
						if (user != null)
						{
							body.Append(string.Format(
								CultureInfo.InvariantCulture,
								MelraDexResource.CampaignStatusChageMail,
								campaign.Name, campaignType.Name,
								campaign.Status, string.Format(CultureInfo.InvariantCulture, MelraDexResource.CampaignStatusChageMailWithUser, user.FirstName)));
						}
						else
						{
							body.Append(String.Format(
								CultureInfo.InvariantCulture,
								MelraDexResource.CampaignStatusChageMail,
								campaign.Name, campaignType.Name, campaign.Status, string.Empty));
						}

						body.Append("<br/>");

						DateTime? scheduledDate = null;
						if (campaign.CampaignRescheduledDate != null)
						{
							scheduledDate = campaign.CampaignRescheduledDate;
						}
						else
						{
							scheduledDate = campaign.CampaignScheduledDate;
						}

						if (scheduledDate != null)
						{
							SchedulerService schedulerService = ServiceFactory.CreateService<SchedulerService>();
							if (campaignType.ScheduleId.HasValue)
							{
								Schedule schedule = schedulerService.GetSchedule(campaignType.ScheduleId.Value);
								// When the campaign type has no schedule, the stored date is shown
								// as-is and still labelled GMT.
								universalTime = TimeZoneInfo.ConvertTimeToUtc(scheduledDate.Value,
									TimeZoneInfo.FindSystemTimeZoneById(schedule.TimeZoneId));
							}
							else
							{
								universalTime = scheduledDate.Value;
							}

							string scheduledDateAlone = universalTime.Value.ToString(
								"MMMM dd", CultureInfo.InvariantCulture);
							string scheduledTimeAlone = universalTime.Value.ToString(
								"hh:mm tt", CultureInfo.InvariantCulture) + " GMT";

							body.Append(String.Format(
								CultureInfo.InvariantCulture,
								MelraDexResource.CampaignScheduleDate + "{0}",
								scheduledDateAlone));

							body.Append("<br/>");
							body.Append(String.Format(
								CultureInfo.InvariantCulture,
								MelraDexResource.CampaignScheduleTime + "{0}",
								scheduledTimeAlone));
							body.Append("<br/>");

							body.Append("<br/>");
							ApplicationSetting appSetting = ServiceFactory
								.CreateService<ApplicationService>()
								.GetApplicationSetting("AdminSiteUrl");

							// The edit link is added only when "AdminSiteUrl" has a value.
							if (appSetting != null && !string.IsNullOrEmpty(appSetting.Value))
							{
								body.Append(String.Format(
									CultureInfo.InvariantCulture,
									MelraDexResource.EditCampaignText, campaign.Name, campaign.Id));

								body.Append("<br/>");
								body.Append(String.Format(
									CultureInfo.InvariantCulture,
									MelraDexResource.EditCampaignLink,
									appSetting.Value, appSetting.Value));
							}
						}
						isSendMail = true;
					}

					// The site's from address is used as both the address and the display name.
					// The MailAddress constructor throws on an empty or badly formed address,
					// before any send check.
					MailAddress from = new MailAddress(emailService
						.GetFromEmailAddress(campaign.SiteId), emailService
						.GetFromEmailAddress(campaign.SiteId));

					EmailCollection emails = GetCampaignOwnerEmails(campaign.Id);
					// GetMailAddresses is given null when no owner has a user id, and the foreach
					// inside it throws. In this method the owner count was checked at the top.
					MailAddressCollection to = GetMailAddresses(emails);

					if (isSendMail)
					{
						// NotifiedStatus and the save happen whenever a status mail is due, even
						// if no mail is sent below for lack of addresses.
						campaign.NotifiedStatus = campaign.Status;
						SaveCampaign(campaign);

						string subject;

						// Without a UTC time, the subject's third placeholder is filled with an
						// empty string.
						if (universalTime != null && universalTime.HasValue)
						{
							string date = universalTime.Value.ToString("MMMM dd, hh:mm tt", CultureInfo.InvariantCulture) + " GMT";
							subject = String.Format(
								CultureInfo.InvariantCulture,
								MelraDexResource.CampaignStatusChangeMailHeader,
								campaign.Name, "- CampaignID #" + campaign.Id.ToString(), "- Deploy " + date);
						}
						else
						{
							subject = String.Format(
								CultureInfo.InvariantCulture,
								MelraDexResource.CampaignStatusChangeMailHeader,
								campaign.Name, "- CampaignID #" + campaign.Id.ToString(), string.Empty);
						}

						if (to != null && to.Count > 0 &&
							from != null && !string.IsNullOrEmpty(from.Address))
						{
							// The body is sent as HTML, which is why the line breaks are "<br/>".
							emailService.SendMail(from, to, subject, body.ToString(), true);
							LogCampaignEvent(campaign, CampaignLogEvent.Notified, "Campaign status changed email");
						}
					}
				}
			}
		}

		/// <summary>
		/// Sends the deployment date reminder email.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		public void SendDeploymentDateReminderEmail(Campaign campaign)
		{
			EmailService emailService = ServiceFactory.CreateService<EmailService>();

			DateTime? scheduledDate = null;
			// The rescheduled date takes precedence, as elsewhere.
			if (campaign.CampaignRescheduledDate != null)
			{
				scheduledDate = campaign.CampaignRescheduledDate;
			}
			else
			{
				scheduledDate = campaign.CampaignScheduledDate;
			}

			if (scheduledDate.HasValue)
			{
				DateTime reminderScheduledDate = scheduledDate.Value;
				// The reminder threshold is five weekdays before the scheduled date, skipping
				// Saturdays and Sundays. Example: a campaign scheduled on a Monday gets a
				// threshold of the previous Monday, because Sunday and Saturday are not counted.
				int numberOfExcludedDays = 5;
				int numberOfIncludedDays = 0;
				int dayCount = 1;

				while (numberOfIncludedDays < numberOfExcludedDays)
				{
					DateTime date = scheduledDate.Value;
					// Every step subtracts from the original scheduled date, not from the previous
					// candidate. dayCount alone moves the candidate back one day at a time.
					reminderScheduledDate = date.Subtract(TimeSpan.FromDays(dayCount));
					dayCount = dayCount + 1;

					if (reminderScheduledDate.DayOfWeek != DayOfWeek.Saturday &&
						reminderScheduledDate.DayOfWeek != DayOfWeek.Sunday)
					{
						numberOfIncludedDays = numberOfIncludedDays + 1;
					}
				}

				// Once the threshold has passed, a reminder goes out each time this runs.
				// SentEmailReminder is set here, but it is not read in this method.
				if (DateTime.Now > reminderScheduledDate)
				{
					SchedulerService schedulerService = ServiceFactory.CreateService<SchedulerService>();
					CampaignType campaignType = GetCampaignType(campaign.CampaignTypeId);

					DateTime universalDateTime;
					if (campaignType.ScheduleId.HasValue)
					{
						Schedule schedule = schedulerService.GetSchedule(campaignType.ScheduleId.Value);
						// The scheduled date is read as local time in the schedule's time zone and
						// converted to UTC for display as "GMT". FindSystemTimeZoneById throws if
						// the id is not known on this machine.
						universalDateTime = TimeZoneInfo.ConvertTimeToUtc(scheduledDate.Value,
							TimeZoneInfo.FindSystemTimeZoneById(schedule.TimeZoneId));
					}
					else
					{
						universalDateTime = scheduledDate.Value;
					}

					ApplicationSetting appSetting = ServiceFactory
						.CreateService<ApplicationService>()
						.GetApplicationSetting("AdminSiteUrl");

					StringBuilder subject = new StringBuilder();
					subject.Append("Email campaign notification - '" +
						campaign.Name + "' - Deploy ");

					subject.Append(universalDateTime.ToString("MMMM dd, hh:mm tt", CultureInfo.InvariantCulture)
						+ " GMT");

					StringBuilder body = new StringBuilder();
					body.Append("Email campaign '" + campaign.Name);
					body.Append("' is scheduled to deploy on ");

					body.Append(universalDateTime.ToString("MMMM dd, hh:mm tt", CultureInfo.InvariantCulture)
						+ " GMT");
					body.Append("<br/>");
					body.Append("The current status of the campaign is '" +
						campaign.Status.ToString() + "'");

					// The edit link is added only when "AdminSiteUrl" has a value.
					if (appSetting != null && !string.IsNullOrEmpty(appSetting.Value))
					{
						body.Append("<br/>");
						body.Append("<br/>");
						body.Append("Edit this campaign:");
						body.Append("<br/>");
						body.Append(appSetting.Value + "/moduleadmin/bulkemail/campaignlist.aspx");
					}

					MailAddress from = new MailAddress(emailService
						.GetFromEmailAddress(campaign.SiteId), emailService
						.GetFromEmailAddress(campaign.SiteId));

					// The result is null when there are no owners or no owner addresses, and then
					// nothing is sent or saved.
					MailAddressCollection to = GetCampaignOwnerEmailAddresses(campaign);

					if (to != null && to.Count > 0 &&
						from != null && !string.IsNullOrEmpty(from.Address))
					{
						emailService.SendMail(from, to, subject.ToString(), body.ToString(), true);
						// The campaign is flagged and saved only after SendMail returns. If
						// sending throws, the flag stays false.
						campaign.SentEmailReminder = true;
						SaveCampaign(campaign);
						LogCampaignEvent(campaign, CampaignLogEvent.Notified, "Deployment reminder email");
					}
				}
			}
		}

		/// <summary>
		/// Sends the schedule date passed mail.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		public void SendScheduleDatePassedMail(Campaign campaign)
		{
			DateTime? universalCampaignTime = GetUniversalCampaignScheduleTime(campaign);

			// The UTC schedule time is compared with DateTime.UtcNow.
			if (universalCampaignTime != null && universalCampaignTime.HasValue &&
				DateTime.Compare(universalCampaignTime.Value, DateTime.UtcNow) < 0)
			{
				EmailService emailService = ServiceFactory.CreateService<EmailService>();

				StringBuilder subject = new StringBuilder();
				subject.Append("Email campaign warning - '" + campaign.Name +
					"' - Scheduled Time Passed");

				StringBuilder body = new StringBuilder();
				body.Append("Email campaign '" + campaign.Name + "' has a scheduled date/time " +
					"which is already passed.");
				body.Append("<br/>");
				body.Append("Scheduled Date/Time : " + universalCampaignTime.Value
					.ToString("MMMM dd, hh:mm tt", CultureInfo.InvariantCulture) + " GMT");
				body.Append("<br/>");
				// The current time is shown in UTC, as used in the comparison above.
				body.Append("Current Date/Time   : " + DateTime.UtcNow.ToString("MMMM dd, hh:mm tt", CultureInfo.InvariantCulture)
					+ " GMT");
				body.Append("<br/>");
				body.Append("The scheduling process started now. It will take some time to complete.");
				body.Append("<br/>");

				MailAddress from = new MailAddress(emailService
					.GetFromEmailAddress(campaign.SiteId), emailService
					.GetFromEmailAddress(campaign.SiteId));

				// The result is null when there are no owners or no owner addresses, and then
				// nothing is sent or flagged.
				MailAddressCollection to = GetCampaignOwnerEmailAddresses(campaign);

				if (to != null && to.Count > 0 &&
					from != null && !string.IsNullOrEmpty(from.Address))
				{
					emailService.SendMail(from, to, subject.ToString(), body.ToString(), true);
					// ErrorState is set and saved only when the mail actually goes out. Without
					// owners or a sender address, neither the flag nor the log entries are
					// written.
					campaign.ErrorState = true;
					SaveCampaign(campaign);
					LogCampaignEvent(campaign, CampaignLogEvent.ScheduleDatePassed, "Scheduled date is passed");
					LogCampaignEvent(campaign, CampaignLogEvent.Notified, "Scheduled date passed email");
				}
			}
		}

		/// <summary>
		/// Sends the zero recipients mail.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		/// <param name="scheduledDate">The scheduled date.</param>
		public void SendZeroRecipientsMail(Campaign campaign, DateTime scheduledDate)
		{
			EmailService emailService = ServiceFactory.CreateService<EmailService>();

			StringBuilder subject = new StringBuilder();
			// scheduledDate is labelled GMT as given. No conversion is done here.
			subject.Append("Email campaign error - '" + campaign.Name + "' - Zero Recipients ");
			subject.Append(scheduledDate.ToString("MMMM dd, hh:mm tt", CultureInfo.InvariantCulture) + " GMT");

			StringBuilder body = new StringBuilder();
			body.Append("Email campaign '" + campaign.Name + "' was not scheduled since " +
			"no recipients were mentioned.");
			body.Append("<br/>");
			body.Append("Schedule Date : " + scheduledDate.ToString("MMMM dd, hh:mm tt", CultureInfo.InvariantCulture) + " GMT");
			body.Append("<br/>");
			body.Append("Status of the campaign was changed to " +
				EnumHelper.GetCampaignStatusName(campaign.Status));
			body.Append("<br/>");

			MailAddress from = new MailAddress(emailService
				.GetFromEmailAddress(campaign.SiteId), emailService
				.GetFromEmailAddress(campaign.SiteId));

			// The result is null when there are no owners or no owner addresses, and then nothing
			// is sent or logged.
			MailAddressCollection to = GetCampaignOwnerEmailAddresses(campaign);

			if (to != null && to.Count > 0 &&
				from != null && !string.IsNullOrEmpty(from.Address))
			{
				emailService.SendMail(from, to, subject.ToString(), body.ToString(), true);
				LogCampaignEvent(campaign, CampaignLogEvent.Notified, "Zero recipients found email");
			}
		}

		/// <summary>
		/// Sends the user synchronization errors.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		/// <param name="message">The message.</param>
		public void SendUserSynchronizationErrors(Campaign campaign, string message)
		{
			EmailService emailService = ServiceFactory.CreateService<EmailService>();

			StringBuilder subject = new StringBuilder();

			subject.Append("Email campaign warning - '" + campaign.Name +
				"' - Recipients Count Reduced ");

			MailAddress from = new MailAddress(emailService
			.GetFromEmailAddress(campaign.SiteId), emailService.GetFromEmailAddress(campaign.SiteId));

			// The result is null when there are no owners or no owner addresses, and then nothing
			// is sent.
			MailAddressCollection to = GetCampaignOwnerEmailAddresses(campaign);

			if (to != null && to.Count > 0 && from != null && !string.IsNullOrEmpty(from.Address))
			{
				// Unlike the other notifications, this sends only the caller's message as the body
				// and writes no campaign log entry.
				emailService.SendMail(from, to, subject.ToString(), message.ToString(), true);
			}
		}

		/// <summary>
		/// Sends the deployment failed mail.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		/// <param name="error">The error.</param>
		public void SendDeploymentFailedMail(Campaign campaign, string error)
		{
			EmailService emailService = ServiceFactory.CreateService<EmailService>();

			StringBuilder subject = new StringBuilder();
			// The id and name are both included in the subject. The deploy time is appended only
			// when the campaign's type has a schedule.
			subject.Append("Email campaign error - '" + campaign.Id + " : " +
				campaign.Name + "' - Deployment failed ");
			DateTime? universalTime = GetUniversalCampaignScheduleTime(campaign);

			if (universalTime.HasValue)
			{
				subject.Append(universalTime.Value.ToString("MMMM dd, hh:mm tt", CultureInfo.InvariantCulture) + " GMT");
			}

			ApplicationSetting appSetting = ServiceFactory.CreateService<ApplicationService>()
					.GetApplicationSetting("AdminSiteUrl");

			StringBuilder body = new StringBuilder();
			body.Append("Email campaign '" + campaign.Name +
				"' could not be deployed" + " because of the following error.");
			body.Append("<br/>");
			body.Append(error);
			body.Append("<br/>");
			// The body says the status was reverted, but this method does not change the status
			// itself.
			body.Append("Campaign status was reverted to Approved status");
			body.Append("<br/>");
			body.Append("Please change campaign status to Publish and Deploy " +
				"status to retry deploying.");

			// The redeploy link is added only when "AdminSiteUrl" has a value.
			if (appSetting != null && !string.IsNullOrEmpty(appSetting.Value))
			{
				body.Append("<br/>");
				body.Append("<br/>");
				body.Append("Manually redeploy this campaign:");
				body.Append("<br/>");
				body.Append(appSetting.Value + "/moduleadmin/bulkemail/campaignlist.aspx");
			}

			MailAddress from = new MailAddress(emailService
				.GetFromEmailAddress(campaign.SiteId), emailService.GetFromEmailAddress(campaign.SiteId));

			// The result is null when there are no owners or no owner addresses, and then nothing
			// is sent or logged.
			MailAddressCollection to = GetCampaignOwnerEmailAddresses(campaign);

			if (to != null && to.Count > 0 && from != null &&
				!string.IsNullOrEmpty(from.Address))
			{
				emailService.SendMail(from, to, subject.ToString(), body.ToString(), true);
				LogCampaignEvent(campaign, CampaignLogEvent.Notified, "Deployment failed email");
			}
		}

		/// <summary>
		/// Duplicates the campaign.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public Campaign DuplicateCampaign(int campaignId)
		{
			Campaign campaign = GetCampaign(campaignId);

			if (campaign != null)
			{
				// The copy and all its child rows commit together.
				using (TransactionScope scope = new TransactionScope())
				{
					// The loaded campaign is reused as the new record. Resetting Id to 0 makes
					// Save insert it, and the provider id, deployment date, lock and error state
					// are cleared so the copy starts unsent. The scheduled dates are kept.
					campaign.Name = "Copy of " + campaign.Name;
					campaign.Id = 0;
					campaign.Status = CampaignStatus.Created;
					campaign.ProviderCampaignId = null;
					campaign.CampaignDeployedDate = null;
					campaign.ErrorState = false;
					campaign.Locked = false;
					campaign.LockedTimestamp = null;

					SaveCampaign(campaign);
					// The log entry is written after the save, because it needs the copy's new Id.
					LogCampaignEvent(campaign, CampaignLogEvent.Created, "Cloned without data from campaign id : " + campaignId);

					// Child rows are read after the copy is saved, but by the source id, so the
					// source's rows are returned and re-pointed to the new Id.
					CampaignUserCollection campaignUsers = GetCampaignUsers(campaignId);
					CampaignSegmentCollection campaignSegments = GetCampaignSegments(campaignId);

					ContentService contentService = ServiceFactory.CreateService<ContentService>();
					ContentToContentCollection contentToContentCollection = contentService.GetContentToContentCollection(ContentType.Vendor,
						ContentType.Campaign, campaignId.ToString(CultureInfo.InvariantCulture));

					// Each child row is inserted as new by resetting its Id and pointing it at the
					// copy. Content and content data are not copied here, unlike CloneCampaign.
					foreach (CampaignSegment campaignSegment in campaignSegments)
					{
						campaignSegment.CampaignId = campaign.Id;
						campaignSegment.Id = 0;
						SaveCampaignSegment(campaignSegment);
					}

					foreach (CampaignUser campaignUser in campaignUsers)
					{
						campaignUser.CampaignId = campaign.Id;
						campaignUser.Id = 0;
						SaveCampaignUser(campaignUser);
					}

					if (contentToContentCollection != null)
					{
						foreach (ContentToContent contentToContentItem in contentToContentCollection)
						{
							// Vendor links are copied with ContentId set to the new campaign,
							// keeping the same vendor.
							contentToContentItem.ContentId = campaign.Id;
							contentToContentItem.Id = 0;
							contentService.SaveContentToContent(contentToContentItem);
						}
					}

					scope.Complete();
				}
			}

			return campaign;
		}

		/// <summary>
		/// Clones the type of the campaign.
		/// </summary>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <returns></returns>
		public CampaignType CloneCampaignType(int campaignTypeId)
		{
			CampaignType campaignType = GetCampaignType(campaignTypeId);
			if (campaignType != null)
			{
				// The type, its schedule and all copied rows commit together.
				using (TransactionScope scope = new TransactionScope())
				{
					campaignType.Name = "Copy of " + campaignType.Name;
					campaignType.Id = 0;

					// The schedule is copied as a new record with Id 0. Each branch saves the
					// schedule, the campaign type and the type-specific row, so the type gets its
					// Id from that save.
					if (campaignType.ScheduleId.HasValue)
					{
						Schedule schedule = GetSchedule(campaignType.ScheduleId.Value);
						schedule.Id = 0;

						switch (schedule.ScheduleType)
						{
							case ScheduleType.Onetime:
								OnetimeSchedule onetimeSchedule =
									GetOnetimeSchedule(campaignType.ScheduleId.Value);
								onetimeSchedule.Id = 0;
								SaveCampaignTypeSchedule(campaignType, schedule, onetimeSchedule);
								break;

							case ScheduleType.Daily:
								DailySchedule dailySchedule =
									GetDailySchedule(campaignType.ScheduleId.Value);
								dailySchedule.Id = 0;
								SaveCampaignTypeSchedule(campaignType, schedule, dailySchedule);
								break;

							case ScheduleType.Weekly:
								WeeklySchedule weeklySchedule =
									GetWeeklySchedule(campaignType.ScheduleId.Value);
								weeklySchedule.Id = 0;
								SaveCampaignTypeSchedule(campaignType, schedule, weeklySchedule);
								break;

							case ScheduleType.Monthly:
								MonthlySchedule monthlySchedule =
									GetMonthlySchedule(campaignType.ScheduleId.Value);
								monthlySchedule.Id = 0;
								SaveCampaignTypeSchedule(campaignType, schedule, monthlySchedule);
								break;
						}
					}
					else
					{
						// Without a schedule, the type is saved on its own to obtain its new Id
						// before the children below are copied.
						campaignType.ScheduleId = null;
						SaveCampaignType(campaignType);
					}

					CampaignTypeContentGroupCollection campaignTypeContentGroups =
						GetCampaignTypeContentGroupsByCampaignTypeId(campaignTypeId);
					foreach (CampaignTypeContentGroup campaignTypeContentGroup in campaignTypeContentGroups)
					{
						campaignTypeContentGroup.CampaignTypeId = campaignType.Id;
						campaignTypeContentGroup.Id = 0;
						SaveCampaignTypeContentGroup(campaignTypeContentGroup);
					}

					CampaignTypeEmailTemplateCollection campaignTypeEmailTemplates =
						GetCampaignTypeEmailTemplates(campaignTypeId);
					foreach (CampaignTypeEmailTemplate campaignTypeEmailTemplate in campaignTypeEmailTemplates)
					{
						campaignTypeEmailTemplate.CampaignTypeId = campaignType.Id;
						campaignTypeEmailTemplate.Id = 0;
					}
					// Every template link already has Id 0 and points at the new type. Nothing is
					// stored for the new type yet, so all the links are inserted.
					SaveCampaignTypeEmailTemplates(campaignType.Id, campaignTypeEmailTemplates);

					CampaignContentCollection campaignContents =
						GetCampaignContentList(ContentType.CampaignType, campaignTypeId);
					// Content rows are re-pointed to the new type's Id. Their ContentType stays
					// CampaignType.
					foreach (CampaignContent campaignContent in campaignContents)
					{
						campaignContent.Id = 0;
						campaignContent.ContentId = campaignType.Id;
					}
					SaveCampaignContents(campaignContents);

					scope.Complete();
				}
			}
			return campaignType;
		}

		/// <summary>
		/// Clones the email template.
		/// </summary>
		/// <param name="emailTemplateId">The email template id.</param>
		/// <returns></returns>
		public EmailTemplate CloneEmailTemplate(int emailTemplateId)
		{
			EmailTemplate emailTemplate = GetEmailTemplate(emailTemplateId);
			if (emailTemplate != null)
			{
				// The template and its panes commit together.
				using (TransactionScope scope = new TransactionScope())
				{
					emailTemplate.TemplateName = "Copy of " + emailTemplate.TemplateName;
					emailTemplate.Id = 0;

					SaveEmailTemplate(emailTemplate);

					EmailTemplatePaneCollection emailTemplatePanes =
						GetEmailTemplatePanes(emailTemplateId);
					foreach (EmailTemplatePane emailTemplatePane in emailTemplatePanes)
					{
						emailTemplatePane.EmailTemplateId = emailTemplate.Id;
						emailTemplatePane.Id = 0;
						SaveEmailTemplatePane(emailTemplatePane);
					}

					scope.Complete();
				}
			}
			return emailTemplate;
		}

		/// <summary>
		/// Clones the campaign.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public Campaign CloneCampaign(int campaignId)
		{
			Campaign campaign = GetCampaign(campaignId);
			if (campaign != null)
			{
				using (TransactionScope scope = new TransactionScope())
				{
					campaign.Name = "Copy of " + campaign.Name;
					campaign.Id = 0;
					campaign.Status = CampaignStatus.Created;
					campaign.ProviderCampaignId = null;
					campaign.CampaignDeployedDate = null;
					campaign.Locked = false;
					campaign.ErrorState = false;
					campaign.LockedTimestamp = null;

					SaveCampaign(campaign);
					// The log entry records the source id so the copy can be traced back to it.
					LogCampaignEvent(campaign, CampaignLogEvent.Created, "Cloned with data from campaign id : " + campaignId);

					CampaignUserCollection campaignUsers = GetCampaignUsers(campaignId);
					CampaignContentCollection campaignContents =
						GetCampaignContentList(ContentType.Campaign, campaignId);
					CampaignContentDataCollection campaignContentData =
						GetCampaignContentDataList(campaignId);
					CampaignSegmentCollection campaignSegments = GetCampaignSegments(campaignId);

					ContentService contentService = ServiceFactory.CreateService<ContentService>();
					ContentToContentCollection contentToContentCollection = contentService.GetContentToContentCollection(ContentType.Vendor,
						ContentType.Campaign, campaignId.ToString(CultureInfo.InvariantCulture));

					foreach (CampaignSegment campaignSegment in campaignSegments)
					{
						campaignSegment.CampaignId = campaign.Id;
						campaignSegment.Id = 0;
						SaveCampaignSegment(campaignSegment);
					}

					foreach (CampaignUser campaignUser in campaignUsers)
					{
						campaignUser.CampaignId = campaign.Id;
						campaignUser.Id = 0;
						SaveCampaignUser(campaignUser);
					}

					foreach (CampaignContent campaignContent in campaignContents)
					{
						campaignContent.ContentId = campaign.Id;
						campaignContent.Id = 0;
						SaveCampaignContent(campaignContent);
					}

					foreach (CampaignContentData campaignContentDataItem in campaignContentData)
					{
						campaignContentDataItem.CampaignId = campaign.Id;
						campaignContentDataItem.Id = 0;
						SaveCampaignContentData(campaignContentDataItem);
					}

					if (contentToContentCollection != null)
					{
						foreach (ContentToContent contentToContentItem in contentToContentCollection)
						{
							contentToContentItem.ContentId = campaign.Id;
							contentToContentItem.Id = 0;
							contentService.SaveContentToContent(contentToContentItem);
						}
					}

					scope.Complete();
				}
			}
			return campaign;
		}

		/// <summary>
		/// Clones the campaign without the content data.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public Campaign CloneCampaignWithoutTheContentData(int campaignId)
		{
			Campaign campaign = GetCampaign(campaignId);
			if (campaign != null)
			{
				using (TransactionScope scope = new TransactionScope())
				{
					// This copy differs from CloneCampaign by skipping content data and vendor
					// links, and by using its own name prefix.
					campaign.Name = "Copy without content data of " + campaign.Name;
					campaign.Id = 0;
					campaign.Status = CampaignStatus.Created;
					campaign.ProviderCampaignId = null;
					campaign.CampaignDeployedDate = null;
					campaign.Locked = false;
					campaign.ErrorState = false;
					campaign.LockedTimestamp = null;

					SaveCampaign(campaign);
					// Same as above, for the copy made without content data.
					LogCampaignEvent(campaign, CampaignLogEvent.Created, "Cloned without campaign data from campaign id : " + campaignId);

					CampaignUserCollection campaignUsers = GetCampaignUsers(campaignId);
					CampaignContentCollection campaignContents =
						GetCampaignContentList(ContentType.Campaign, campaignId);

					CampaignSegmentCollection campaignSegments = GetCampaignSegments(campaignId);
					foreach (CampaignSegment campaignSegment in campaignSegments)
					{
						campaignSegment.CampaignId = campaign.Id;
						campaignSegment.Id = 0;
						SaveCampaignSegment(campaignSegment);
					}

					foreach (CampaignUser campaignUser in campaignUsers)
					{
						campaignUser.CampaignId = campaign.Id;
						campaignUser.Id = 0;
						SaveCampaignUser(campaignUser);
					}

					foreach (CampaignContent campaignContent in campaignContents)
					{
						campaignContent.ContentId = campaign.Id;
						campaignContent.Id = 0;
						SaveCampaignContent(campaignContent);
					}

					scope.Complete();
				}
			}
			return campaign;
		}

		/// <summary>
		/// Determines the next campaign scheduled date.
		/// </summary>
		/// <param name="campaignType">The campaign type.</param>
		/// <param name="campaign">The campaign.</param>
		/// <returns></returns>
		public DateTime? NextCampaignScheduledDate(CampaignType campaignType, Campaign campaign)
		{
			DateTime? nextScheduleDate = null;
			if (campaignType != null)
			{
				if (campaignType.ScheduleId.HasValue)
				{
					SchedulerService schedulerService =
						ServiceFactory.CreateService<SchedulerService>();
					Schedule schedule = schedulerService.GetSchedule(campaignType.ScheduleId.Value);
					if (schedule != null)
					{
						switch (schedule.ScheduleType)
						{
							case ScheduleType.Onetime:
								OnetimeSchedule onetimeSchedule = schedulerService
									.GetOnetimeSchedule(schedule.Id);
								// A one-time schedule gives a date only for the first campaign,
								// when campaign is null. A follow-up after a sent campaign always
								// gets null, so it never recurs.
								if (onetimeSchedule != null && campaign == null)
								{
									// This round-trips the DateTime through ToString and Parse,
									// both using the invariant culture.
									nextScheduleDate = DateTime.Parse(onetimeSchedule.DateTime
										.ToString(CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
									// A one-time date already in the past is dropped rather than
									// moved forward.
									if (nextScheduleDate.HasValue
										&& nextScheduleDate.Value.CompareTo(DateTime.Now) < 0)
									{
										nextScheduleDate = null;
									}
								}
								break;

							case ScheduleType.Daily:
								DailySchedule dailySchedule = schedulerService
									.GetDailySchedule(schedule.Id);
								if (dailySchedule != null)
								{
									nextScheduleDate = GetDailyScheduleNextScheduleDate(
										dailySchedule, campaign);
								}
								break;

							case ScheduleType.Weekly:
								WeeklySchedule weeklySchedule = schedulerService
									.GetWeeklySchedule(schedule.Id);
								if (weeklySchedule != null)
								{
									nextScheduleDate = GetWeeklyScheduleNextScheduleDate(
										weeklySchedule, campaign);
								}
								break;

							case ScheduleType.Monthly:
								MonthlySchedule monthlySchedule = schedulerService
									.GetMonthlySchedule(schedule.Id);
								if (monthlySchedule != null)
								{
									nextScheduleDate = GetMonthlyScheduleNextScheduleDate(
										monthlySchedule, campaign);
								}
								break;
						}
					}
				}
			}

			return nextScheduleDate;
		}

		/// <summary>
		/// Sets the context.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		/// <param name="context">The context.</param>
		private void SetContext(Campaign campaign, Hashtable context)
		{
			// The context exposes "campaign", "site", and one collection per content group keyed
			// by the group's name. Two groups with the same name make Hashtable.Add throw.
			CampaignDetail campaignDetail = new CampaignDetail(campaign.Id);
			SiteDetail siteDetail = new SiteDetail(campaign.SiteId);

			context.Add("campaign", campaignDetail);
			context.Add("site", siteDetail);

			CampaignTypeContentGroupCollection campaignTypeContentGroups =
				GetCampaignTypeContentGroupsByCampaignTypeId(campaign.CampaignTypeId);
			foreach (CampaignTypeContentGroup campaignTypeContentGroup in campaignTypeContentGroups)
			{
				CampaignContentDataCollection campaignContentList =
					GetCampaignContentDataList(campaign.Id, campaignTypeContentGroup.Id);

				// Content groups of other types are not added to the context.
				switch (campaignTypeContentGroup.ContentType)
				{
					case ContentType.Product:
						ProductDetailCollection products = new ProductDetailCollection();
						foreach (CampaignContentData campaignContentData in campaignContentList)
						{
							products.Add(new ProductDetail(campaignContentData.ContentId,
								campaignTypeContentGroup.TruncationLength));
						}
						context.Add(campaignTypeContentGroup.Name, products);
						break;

					case ContentType.Article:
						ArticleDetailCollection articles = new ArticleDetailCollection();
						foreach (CampaignContentData campaignContentData in campaignContentList)
						{
							articles.Add(new ArticleDetail(campaignContentData.ContentId,
								campaignTypeContentGroup.TruncationLength, campaign.SiteId));
						}
						context.Add(campaignTypeContentGroup.Name, articles);
						break;

					case ContentType.Vendor:
						VendorDetailCollection vendors = new VendorDetailCollection();
						foreach (CampaignContentData campaignContentData in campaignContentList)
						{
							vendors.Add(new VendorDetail(campaignContentData.ContentId,
								campaignTypeContentGroup.TruncationLength));
						}
						context.Add(campaignTypeContentGroup.Name, vendors);
						break;

					case ContentType.Category:
						CategoryDetailCollection categories = new CategoryDetailCollection();
						foreach (CampaignContentData campaignContentData in campaignContentList)
						{
							categories.Add(new CategoryDetail(campaignContentData.ContentId,
								campaignTypeContentGroup.TruncationLength));
						}
						context.Add(campaignTypeContentGroup.Name, categories);
						break;
				}
			}
		}


		/// <summary>
		/// Creates the next campaign.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		public void CreateNextCampaign(Campaign campaign)
		{
			EmailService emailService = ServiceFactory.CreateService<EmailService>();
			CampaignType campaignType = GetCampaignType(campaign.CampaignTypeId);
			// The next date is computed from the campaign just sent. Null means the schedule has
			// ended or does not recur, and then nothing is created or mailed.
			DateTime? nextScheduledDate = NextCampaignScheduledDate(campaignType, campaign);
			if (nextScheduledDate.HasValue)
			{
				// DuplicateCampaign saves the copy with the old scheduled dates inside its own
				// transaction. The new dates are written by a second save outside that
				// transaction.
				Campaign newCampaign = DuplicateCampaign(campaign.Id);
				newCampaign.CampaignScheduledDate = nextScheduledDate.Value;
				newCampaign.CampaignRescheduledDate = nextScheduledDate.Value;
				SaveCampaign(newCampaign);

				string message = "Followed the recursive schedule of campaign type id : " +
					campaign.CampaignTypeId + " after sending campaign id : " + campaign.Id;
				// This logs against the new campaign, with the source campaign and type in the
				// message.
				LogCampaignEvent(newCampaign, CampaignLogEvent.Created, message);

				SchedulerService schedulerService = ServiceFactory.CreateService<SchedulerService>();
				DateTime universalDateTime;
				if (campaignType.ScheduleId.HasValue)
				{
					Schedule schedule = schedulerService.GetSchedule(campaignType.ScheduleId.Value);
					universalDateTime = TimeZoneInfo.ConvertTimeToUtc(nextScheduledDate.Value,
						TimeZoneInfo.FindSystemTimeZoneById(schedule.TimeZoneId));
				}
				else
				{
					universalDateTime = nextScheduledDate.Value;
				}

				ApplicationSetting appSetting = ServiceFactory.CreateService<ApplicationService>()
					.GetApplicationSetting("AdminSiteUrl");

				StringBuilder subject = new StringBuilder();
				subject.Append("Email campaign notification - '" + campaign.Name +
					"' - Deploy ");
				subject.Append(universalDateTime.ToString("MMMM dd, hh:mm tt", CultureInfo.InvariantCulture) + " GMT");

				StringBuilder body = new StringBuilder();
				body.Append("A new instance of the recurring campaign '" + campaign.Name +
					"' of type '" + campaignType.Name
					+ "' has been created.");

				string deployDate = universalDateTime.ToString("MMMM dd",
					CultureInfo.InvariantCulture);
				string deployTime = universalDateTime.ToString("hh:mm tt",
					CultureInfo.InvariantCulture) + " GMT";

				body.Append("<br/>");
				body.Append("Scheduled deploy date: " + deployDate);
				body.Append("<br/>");
				body.Append("Scheduled deploy time: " + deployTime);
				body.Append("<br/>");

				// The edit link is added only when "AdminSiteUrl" has a value.
				if (appSetting != null && !string.IsNullOrEmpty(appSetting.Value))
				{
					body.Append("<br/>");
					body.Append("Edit this campaign:");
					body.Append("<br/>");
					body.Append(appSetting.Value + "/moduleadmin/bulkemail/campaignlist.aspx");
				}

				MailAddress from = new MailAddress(emailService
					.GetFromEmailAddress(campaign.SiteId), emailService
					.GetFromEmailAddress(campaign.SiteId));

				// Unlike the other notification methods, this does not check the recipient list.
				// GetCampaignOwnerEmailAddresses returns null when there are no owners or no
				// addresses, and that null is passed straight to SendMail.
				emailService.SendMail(from, GetCampaignOwnerEmailAddresses(campaign),
					subject.ToString(), body.ToString(), true);
			}
		}

		/// <summary>
		/// Gets the campaign recipients preview.
		/// </summary>
		/// <param name="campaignSegmentInformation">The campaign segment information.</param>
		/// <param name="startIndex">Start index.</param>
		/// <param name="searchText">The search text.</param>
		/// <param name="endIndex">The end index.</param>
		/// <returns></returns>
		public StringEntityCollection GetCampaignRecipientsPreview(
			CampaignSegmentInformation campaignSegmentInformation, int startIndex, string searchText, int endIndex = int.MaxValue)
		{
			// endIndex defaults to int.MaxValue, so omitting it asks for every row from
			// startIndex.
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			return campaignRecipientDao.GetCampaignRecipientsPreview(campaignSegmentInformation,
				startIndex, endIndex, searchText);
		}

		/// <summary>
		/// Builds the campaign segment information.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <returns></returns>
		public CampaignSegmentInformation BuildCampaignSegmentInformation(int campaignId)
		{
			Campaign campaign = GetCampaign(campaignId);
			CampaignType campaignType = GetCampaignType(campaign.CampaignTypeId);

			SegmentCollection segmentCollection = new SegmentCollection();
			foreach (CampaignSegment campaignSegment in GetCampaignSegments(campaign.Id))
			{
				// Segments are loaded one by one in campaign-segment order. A missing segment is
				// added as null.
				Segment segment = GetSegment(campaignSegment.SegmentId);
				segmentCollection.Add(segment);
			}

			return RetrieveSegmentInformation(segmentCollection, campaign, campaignType);
		}

		/// <summary>
		/// Retrieves the segment information.
		/// </summary>
		/// <param name="segmentCollection">The segment collection.</param>
		/// <param name="campaign">The campaign.</param>
		/// <param name="campaignType">Type of the campaign.</param>
		/// <returns></returns>
		public CampaignSegmentInformation RetrieveSegmentInformation(
			SegmentCollection segmentCollection,
			Campaign campaign = null, CampaignType campaignType = null)
		{
			FieldService fieldService = ServiceFactory.CreateService<FieldService>();
			LocationService locationService = ServiceFactory.CreateService<LocationService>();
			UserService userService = ServiceFactory.CreateService<UserService>();
			CampaignSegmentInformation campaignSegmentInformation = new CampaignSegmentInformation();
			campaignSegmentInformation.Campaign = campaign;
			campaignSegmentInformation.CampaignType = campaignType;

			foreach (Segment segment in segmentCollection)
			{
				SegmentInformation segmentInformation = new SegmentInformation();
				segmentInformation.Segment = segment;
				SegmentFieldInformationCollection segmentFieldInformation =
					new SegmentFieldInformationCollection();
				foreach (SegmentField segmentField in GetSegmentFields(segment.Id))
				{
					SegmentFieldInformation newSegmentFieldInformation =
						new SegmentFieldInformation();
					newSegmentFieldInformation.SegmentField = segmentField;
					newSegmentFieldInformation.SegmentConditions.AddRange(
						GetSegmentConditions(segmentField.Id));

					segmentFieldInformation.Add(newSegmentFieldInformation);
				}
				segmentInformation.SegmentFieldInformation.AddRange(segmentFieldInformation);
				campaignSegmentInformation.SegmentInformation.Add(segmentInformation);
			}

			// Every user custom field, state and region with its locations is attached, whatever
			// the segment uses.
			FieldCollection fields = fieldService.GetAllCustomFields(ContentType.User);
			campaignSegmentInformation.Fields.AddRange(fields);

			StateCollection states = locationService.GetStates();
			campaignSegmentInformation.States.AddRange(states);

			foreach (Region region in userService.GetAllRegions())
			{
				RegionInformation regionInformation = new RegionInformation();
				regionInformation.Region = region;
				regionInformation.RegionLocations
					.AddRange(locationService.GetLocationsForRegionId(region.Id));
				campaignSegmentInformation.Regions.Add(regionInformation);
			}

			return campaignSegmentInformation;
		}

		/// <summary>
		/// Saves the segment recipients.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="emailsEntityCollection">The emails entity collection.</param>
		public void SaveSegmentRecipients(Segment segment, StringEntityCollection emailsEntityCollection)
		{
			// The segment is saved first so new additional e-mails get its Id. Duplicate e-mails
			// in the input are each saved.
			using (TransactionScope scope = new TransactionScope())
			{
				SaveSegment(segment);
				foreach (string email in emailsEntityCollection)
				{
					SegmentAdditionalEmail additionalEmail = new SegmentAdditionalEmail();
					additionalEmail.SegmentId = segment.Id;
					additionalEmail.Email = email;
					SaveSegmentAdditionalEmail(additionalEmail);
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// Clones the expression type segments.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="segmentFieldCollection">The segment field collection.</param>
		public void CloneExpressionTypeSegments(Segment segment, SegmentFieldCollection segmentFieldCollection)
		{
			// The segment, its fields and their conditions commit together.
			using (TransactionScope scope = new TransactionScope())
			{
				SaveSegment(segment);
				foreach (SegmentField segmentField in segmentFieldCollection)
				{
					// The old field id is kept before it is reset, because the conditions are
					// loaded by the source field's id after the field has been saved as a new row.
					int oldSegmentFieldId = segmentField.Id;
					segmentField.Id = 0;
					segmentField.SegmentId = segment.Id;
					SaveSegmentField(segmentField);

					foreach (SegmentCondition segmentCondition in GetSegmentConditions(oldSegmentFieldId))
					{
						segmentCondition.Id = 0;
						segmentCondition.SegmentFieldId = segmentField.Id;
						SaveSegmentCondition(segmentCondition);
					}
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// Gets the campaign content data by content id content type.
		/// </summary>
		/// <param name="contentId">The content id.</param>
		/// <param name="contentType">Type of the content.</param>
		/// <returns></returns>
		public CampaignContentDataCollection GetCampaignContentDataByContentIdContentType(int contentId, ContentType contentType)
		{
			ICampaignContentDataDao campaignContentDataDao = DaoFactory.CreateDao<ICampaignContentDataDao>();
			return campaignContentDataDao.GetCampaignContentDataByContentIdContentType(contentId, contentType);
		}

		/// <summary>
		/// Gets the segment recipients.
		/// </summary>
		/// <param name="segmentId">The segment id.</param>
		/// <param name="startIndex">Start index.</param>
		/// <param name="endIndex">End index.</param>
		/// <returns></returns>
		public PublicUserCollection GetSegmentRecipients(int segmentId, int startIndex, int endIndex)
		{
			CampaignSegmentInformation campaignSegmentInformation = new CampaignSegmentInformation();
			// Segment data is read through a new service instance from the factory, not through
			// this one.
			BulkEmailService bulkEmailService = ServiceFactory.CreateService<BulkEmailService>();
			Segment segment = bulkEmailService.GetSegment(segmentId);
			SegmentInformation segmentInformation = new SegmentInformation();
			SegmentFieldCollection segmentFieldCollection = new SegmentFieldCollection();

			FieldService fieldService = ServiceFactory.CreateService<FieldService>();
			UserService userService = ServiceFactory.CreateService<UserService>();
			IPublicUserDao publicUserDao = DaoFactory.CreateDao<IPublicUserDao>();

			if (segment != null)
			{
				segmentInformation.Segment = segment;
				segmentFieldCollection = bulkEmailService.GetSegmentFields(segmentId);

				foreach (SegmentField segmentField in segmentFieldCollection)
				{
					SegmentFieldInformation newSegmentFieldInformation =
						new SegmentFieldInformation();
					if (segmentField != null)
					{
						newSegmentFieldInformation.SegmentField = segmentField;

						SegmentConditionCollection segmentConditionCollection = bulkEmailService.GetSegmentConditions(segmentField.Id);

						foreach (SegmentCondition segmentCondition in segmentConditionCollection)
						{
							if (segmentCondition != null)
							{
								newSegmentFieldInformation.SegmentConditions.Add(segmentCondition);
							}
						}
						segmentInformation.SegmentFieldInformation.Add(newSegmentFieldInformation);
					}
				}
			}
			// The segment information is added even when the segment is missing, but
			// segment.SiteId below then throws on a null segment.
			campaignSegmentInformation.SegmentInformation.Add(segmentInformation);

			FieldCollection fields = fieldService.GetCustomUserFields(segment.SiteId);
			campaignSegmentInformation.Fields.AddRange(fields);

			StateCollection states = userService.GetStates();
			campaignSegmentInformation.States.AddRange(states);

			foreach (Region region in userService.GetAllRegions())
			{
				RegionInformation regionInformation = new RegionInformation();
				regionInformation.Region = region;
				regionInformation.RegionLocations
					.AddRange(userService.GetLocationsForRegionId(region.Id));
				campaignSegmentInformation.Regions.Add(regionInformation);
			}

			// The field check comes only after fields, states and regions have been loaded. A
			// segment without fields throws MelraDexException instead of returning an empty list.
			if (segmentFieldCollection == null || (segmentFieldCollection != null && segmentFieldCollection.Count == 0))
			{
				throw new MelraDexException("There are no fields for this segment.");
			}

			return publicUserDao.GetCampaignRecipientsForExcelDownload(
				campaignSegmentInformation, startIndex, endIndex);
		}

		/// <summary>
		/// Gets the segment recipients.
		/// </summary>
		/// <param name="segmentId">The segment id.</param>
		/// <param name="startIndex">Start index.</param>
		/// <param name="endIndex">End index.</param>
		/// <returns></returns>
		public int GetSegmentRecipientCount(int segmentId, int startIndex, int endIndex)
		{
			CampaignSegmentInformation campaignSegmentInformation = new CampaignSegmentInformation();
			BulkEmailService bulkEmailService = ServiceFactory.CreateService<BulkEmailService>();
			Segment segment = bulkEmailService.GetSegment(segmentId);
			SegmentInformation segmentInformation = new SegmentInformation();
			SegmentFieldCollection segmentFieldCollection = new SegmentFieldCollection();

			FieldService fieldService = ServiceFactory.CreateService<FieldService>();
			UserService userService = ServiceFactory.CreateService<UserService>();
			IPublicUserDao publicUserDao = DaoFactory.CreateDao<IPublicUserDao>();

			if (segment != null)
			{
				segmentInformation.Segment = segment;
				segmentFieldCollection = bulkEmailService.GetSegmentFields(segmentId);

				foreach (SegmentField segmentField in segmentFieldCollection)
				{
					SegmentFieldInformation newSegmentFieldInformation =
						new SegmentFieldInformation();
					if (segmentField != null)
					{
						newSegmentFieldInformation.SegmentField = segmentField;

						SegmentConditionCollection segmentConditionCollection = bulkEmailService
							.GetSegmentConditions(segmentField.Id);

						foreach (SegmentCondition segmentCondition in segmentConditionCollection)
						{
							if (segmentCondition != null)
							{
								newSegmentFieldInformation.SegmentConditions.Add(segmentCondition);
							}
						}
						segmentInformation.SegmentFieldInformation.Add(newSegmentFieldInformation);
					}
				}
			}
			campaignSegmentInformation.SegmentInformation.Add(segmentInformation);

			FieldCollection fields = fieldService.GetCustomUserFields(segment.SiteId);
			campaignSegmentInformation.Fields.AddRange(fields);

			StateCollection states = userService.GetStates();
			campaignSegmentInformation.States.AddRange(states);

			foreach (Region region in userService.GetAllRegions())
			{
				RegionInformation regionInformation = new RegionInformation();
				regionInformation.Region = region;
				regionInformation.RegionLocations
					.AddRange(userService.GetLocationsForRegionId(region.Id));
				campaignSegmentInformation.Regions.Add(regionInformation);
			}

			if (segmentFieldCollection == null || (segmentFieldCollection != null && segmentFieldCollection.Count == 0))
			{
				throw new MelraDexException("There are no fields for this segment.");
			}

			// The count goes through the same build as GetSegmentRecipients, with the paging
			// indexes passed to the DAO.
			return publicUserDao.GetCampaingRecepientsCountForExcelDownload(
				campaignSegmentInformation, startIndex, endIndex);
		}

		/// <summary>
		/// Gets the campaign recipients.
		/// </summary>
		/// <param name="siteId">The site id.</param>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="batchSize">Size of the batch.</param>
		/// <returns></returns>
		public CampaignRecipientInformationCollection GetCampaignRecipients(int siteId, int campaignId, int batchSize)
		{
			CampaignRecipientCollection campaignRecipients = new CampaignRecipientCollection();
			// Rows are fetched in windows until an empty page comes back. For example, with
			// batchSize 100 the windows are 1–101, 102–201, 202–301 and so on.
			int startIndex = 1;
			int endIndex = startIndex + batchSize;
			Log.Debug("Retrieving campaign recepients for : " + campaignId + " Count: " + endIndex);
			CampaignRecipientCollection campaignRecipientCollection = GetCampaignRecipientsForRelatedCampaigns(siteId, campaignId, startIndex, endIndex);
			campaignRecipients.AddRange(campaignRecipientCollection);

			while (campaignRecipientCollection.Count > 0)
			{
				startIndex = endIndex + 1;
				endIndex += batchSize;
				campaignRecipientCollection = GetCampaignRecipientsForRelatedCampaigns(siteId, campaignId, startIndex, endIndex);
				campaignRecipients.AddRange(campaignRecipientCollection);
			}

			CampaignRecipientInformationCollection campaignRecipientInformationCollection = new CampaignRecipientInformationCollection();
			foreach (CampaignRecipient recipient in campaignRecipients)
			{
				// E-mail addresses are grouped case-insensitively, with a linear search per
				// recipient, and stored in lower case. The name is taken from the first row seen,
				// and every campaign id for that address is collected.
				CampaignRecipientInformation campaignRecipientInformation =
						campaignRecipientInformationCollection.FirstOrDefault(cri => cri.Email.ToLowerInvariant() == recipient.Email.ToLowerInvariant());
				if (campaignRecipientInformation == null)
				{
					// The first row seen for an address fixes the stored name.
					campaignRecipientInformation = new CampaignRecipientInformation();
					campaignRecipientInformation.Email = recipient.Email.ToLowerInvariant();
					campaignRecipientInformation.Name = recipient.Name;
					campaignRecipientInformation.CampaignIds.Add(recipient.CampaignId);
					campaignRecipientInformationCollection.Add(campaignRecipientInformation);
				}
				else
				{
					campaignRecipientInformation.CampaignIds.Add(recipient.CampaignId);
				}
			}

			return campaignRecipientInformationCollection;
		}

		/// <summary>
		/// Gets the campaign recipient.
		/// </summary>
		/// <param name="campaignId">The campaign id.</param>
		/// <param name="email">The email.</param>
		/// <returns></returns>
		public CampaignRecipient GetCampaignRecipient(int campaignId, string email)
		{
			ICampaignRecipientDao campaignRecipientDao = DaoFactory.CreateDao<ICampaignRecipientDao>();
			return campaignRecipientDao.GetCampaignRecipientsByEmailCampaignId(campaignId, email);
		}

		/// <summary>
		/// Gets the campaigns by site id campaign type like campaign name.
		/// </summary>
		/// <param name="_siteId">The site id.</param>
		/// <param name="_searchText">The search text.</param>
		/// <param name="enabled">The status.</param>
		/// <param name="campaignTypeId">The campaign type id.</param>
		/// <param name="_pageSize">Size of the page.</param>
		/// <returns></returns>
		public CampaignCollection GetCampaignsBySiteIdCampaignTypeLikeCampaignName(
			int _siteId, string _searchText, bool? enabled, int? campaignTypeId, int _pageSize)
		{
			ICampaignDao campaignDao = DaoFactory.CreateDao<ICampaignDao>();
			return campaignDao.GetCampaignsBySiteIdCampaignTypeLikeCampaignName(_siteId,
				_searchText, enabled, campaignTypeId, _pageSize);
		}

		/// <summary>
		/// Logs the campaign event.
		/// </summary>
		/// <param name="campaign">The campaign.</param>
		/// <param name="logEvent">The log event.</param>
		/// <param name="message">The message.</param>
		public void LogCampaignEvent(Campaign campaign, CampaignLogEvent logEvent, string message)
		{
			string informationSeverity = "INFO";
			string errorSeverity = "ERROR";

			CampaignLog campaignLog = new CampaignLog();
			// Every entry is stamped with UTC time and the campaign's current status and provider
			// id. An event not listed below is saved with no severity or event text.
			campaignLog.CampaignId = campaign.Id;
			campaignLog.ProviderId = campaign.ProviderCampaignId;
			campaignLog.Status = campaign.Status;
			// UtcNow makes log times independent of the server's time zone.
			campaignLog.Timestamp = DateTime.UtcNow;
			campaignLog.Message = message;

			switch (logEvent)
			{
				case CampaignLogEvent.Created:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Created";
					break;
				case CampaignLogEvent.Updated:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Updated";
					break;
				case CampaignLogEvent.StatusChanged:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Status changed";
					break;
				case CampaignLogEvent.Notified:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Notified";
					break;
				case CampaignLogEvent.TestEmailSuccess:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Test email sent";
					break;
				case CampaignLogEvent.TestEmailFailed:
					campaignLog.Severity = errorSeverity;
					campaignLog.Event = "Test email sending failed";
					break;
				case CampaignLogEvent.UserSynchronization:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "User data synchronized";
					break;
				case CampaignLogEvent.DeploymentSuccess:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Deployed";
					break;
				case CampaignLogEvent.DeploymentFailed:
					campaignLog.Severity = errorSeverity;
					campaignLog.Event = "Deployment failed";
					break;
				case CampaignLogEvent.ProviderUpdateSuccess:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Updated on Provider";
					break;
				case CampaignLogEvent.ProviderUpdateFailed:
					campaignLog.Severity = errorSeverity;
					campaignLog.Event = "Updated on Provider Failed";
					break;
				case CampaignLogEvent.Locked:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Campaign Locked";
					break;
				case CampaignLogEvent.ScheduleDatePassed:
					campaignLog.Severity = errorSeverity;
					campaignLog.Event = "Scheduled Date Passed";
					break;
				case CampaignLogEvent.SubscriberCountDiffers:
					campaignLog.Severity = errorSeverity;
					campaignLog.Event = "Subscriber Count Differs";
					break;
				case CampaignLogEvent.CampaignDeleted:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Deleted";
					break;
				case CampaignLogEvent.CampaignRestored:
					campaignLog.Severity = informationSeverity;
					campaignLog.Event = "Restored";
					break;
			}
			SaveCampaignLog(campaignLog);
		}

		/// <summary>
		/// Deletes the campaign user by user id.
		/// </summary>
		/// <param name="userId">The user id.</param>
		public void DeleteCampaignUserByUserId(int userId)
		{
			ICampaignUserDao campaignUserDao = DaoFactory.CreateDao<ICampaignUserDao>();
			campaignUserDao.DeleteCampaignUserByUserId(userId);
		}
		/// <summary>
		/// Renders the user list.
		/// </summary>
		/// <param name="segment">The segment.</param>
		/// <param name="userSheet">The user sheet.</param>
		/// <param name="summarySheet">The summary sheet.</param>
		/// <param name="batchSize">Size of the batch.</param>
		public void RenderUserList(Segment segment, IWorksheet userSheet,
			IWorksheet summarySheet, int batchSize)
		{
			Dictionary<int, int> userFieldColumn = new Dictionary<int, int>();

			CountryCollection countryCollection =
				_locationService.GetCountries();

			// Setting BatchSize here overwrites any value set earlier on this instance.
			BatchSize = batchSize;
			userSheet.Name = "Public Users";
			int totalRecords = 0;
			int addressRowStart = 1;
			int userIdColumn = 1;
			int emailColumn = 2;
			int firstNameColumn = 3;
			int lastNameColumn = 4;
			int address1Column = 5;
			int address2Column = 6;
			int cityColumn = 7;
			int stateColumn = 8;
			int countryColumn = 9;
			int postalCodeColumn = 10;
			int companyColumn = 11;
			int userFieldColumnStart = 12;
			int userFieldColumnPosition = userFieldColumnStart;

			userSheet.Range[addressRowStart, userIdColumn].Value = "User Id";
			userSheet.Range[addressRowStart, firstNameColumn].Value = "First Name";
			userSheet.Range[addressRowStart, lastNameColumn].Value = "Last Name";
			userSheet.Range[addressRowStart, emailColumn].Value = "Email";

			userSheet.Range[addressRowStart, address1Column].Value = "Address Line 1";
			userSheet.Range[addressRowStart, address2Column].Value = "Address Line 2";
			userSheet.Range[addressRowStart, cityColumn].Value = "City";
			userSheet.Range[addressRowStart, stateColumn].Value = "State";
			userSheet.Range[addressRowStart, countryColumn].Value = "Country";
			userSheet.Range[addressRowStart, postalCodeColumn].Value = "Postal Code";
			userSheet.Range[addressRowStart, companyColumn].Value = "Company";
			userSheet.Range[addressRowStart, userFieldColumnStart].Value = "User fields";

			// Column widths and styling cover columns 1 through 12, including the "User fields"
			// heading cell.
			for (int i = userIdColumn; i <= userFieldColumnStart; i++)
			{
				userSheet.Range[addressRowStart, i].ColumnWidth = 20;
				// Fixed headers are grey and dynamic field headers are lime, which tells them
				// apart in the sheet.
				userSheet.Range[addressRowStart, i].CellStyle.ColorIndex = ExcelKnownColors.Grey_40_percent;
				userSheet.Range[addressRowStart, i].CellStyle.Font.Bold = true;
			}

			int startRowIndex = 0;
			// The first batch asks for rows 0 to BatchSize, and later batches continue from
			// endRowIndex + 1. For example, with 500 the ranges are 0–500, 501–1000 and 1001–1500.
			int endRowIndex = BatchSize;
			PublicUserCollection publicUsers = GetSegmentRecipients(segment.Id, startRowIndex, endRowIndex);
			PublicUserProfileInformationCollection publicUserProfileInfoCollection =
				_userService.GetPublicUserProfileInfoForPublicUsers(publicUsers);
			// Row 1 holds the headers, so data starts on row 2.
			int rowCount = 2;
			FieldCollection customUserFields =
							_fieldService.GetCustomUserFields(segment.SiteId);

			FieldOptionCollection fieldOptionCollection =
				_fieldService.GetFieldOptionsBySiteIdFieldType(segment.SiteId,
				ContentType.User);

			IDictionary<int, string> fieldIdFieldText = new Dictionary<int, string>();
			IDictionary<int, string> optionIdOptionValue = new Dictionary<int, string>();

			// Field and option lookups are built once for the site. Duplicate ids make
			// Dictionary.Add throw, and a user field or option id missing from these maps throws
			// KeyNotFoundException when written.
			foreach (Field field in customUserFields)
			{
				fieldIdFieldText.Add(field.Id, field.FieldText);
			}
			foreach (FieldOption fieldOption in fieldOptionCollection)
			{
				optionIdOptionValue.Add(fieldOption.Id, fieldOption.FieldOptionValue);
			}

			// Each pass writes one batch. The loop ends when a later batch has no profiles. The
			// first profile collection is assumed not to be null.
			while (publicUserProfileInfoCollection.Count > 0)
			{
				string publicUserIds =
					StringHelper.GetCommaSeparatedString(publicUserProfileInfoCollection, x => x.PublicUserId);

				Dictionary<int, PublicUserFieldInformationCollection> keyedPublicUserFieldInformations =
					_userService.GetKeyedPublicUserFieldInfo(publicUserIds);

				foreach (PublicUserProfileInformation profile in publicUserProfileInfoCollection)
				{
					userSheet.Range[rowCount, userIdColumn].Value =
					   StringHelper.GetAlphanumericTextForExcel(profile.PublicUserId.ToString(CultureInfo.InvariantCulture));
					userSheet.Range[rowCount, firstNameColumn].Value =
						StringHelper.GetAlphanumericTextForExcel(profile.FirstName);
					userSheet.Range[rowCount, lastNameColumn].Value =
						StringHelper.GetAlphanumericTextForExcel(profile.LastName);
					userSheet.Range[rowCount, emailColumn].Value =
						StringHelper.GetAlphanumericTextForExcel(profile.Email);
					userSheet.Range[rowCount, address1Column].Value =
						StringHelper.GetAlphanumericTextForExcel(profile.AddressLine1);
					userSheet.Range[rowCount, address2Column].Value =
						StringHelper.GetAlphanumericTextForExcel(profile.AddressLine2);
					userSheet.Range[rowCount, cityColumn].Value =
						StringHelper.GetAlphanumericTextForExcel(profile.City);
					userSheet.Range[rowCount, stateColumn].Value =
						StringHelper.GetAlphanumericTextForExcel(profile.State);

					// Country is left unwritten when the profile has no country id. An unknown id
					// writes an empty cell.
					if (profile.CountryId.HasValue)
					{
						Country country = countryCollection
							.FirstOrDefault(x => x.Id == profile.CountryId.Value);

						if (country != null)
						{
							userSheet.Range[rowCount, countryColumn].Value =
							StringHelper.GetAlphanumericTextForExcel(country.Name);
						}
						else
						{
							userSheet.Range[rowCount, countryColumn].Value = string.Empty;
						}
					}
					userSheet.Range[rowCount, postalCodeColumn].Value =
						StringHelper.GetAlphanumericTextForExcel(profile.PostalCode);
					userSheet.Range[rowCount, companyColumn].Value =
						StringHelper.GetAlphanumericTextForExcel(profile.Company);

					PublicUserFieldInformationCollection userFields = new PublicUserFieldInformationCollection();
					// Profiles without field information fall back to an empty collection.
					if (keyedPublicUserFieldInformations.ContainsKey(profile.PublicUserId))
					{
						userFields = keyedPublicUserFieldInformations[profile.PublicUserId];
					}

					// Users with no stored field values leave the field columns empty.
					foreach (PublicUserFieldInformation userFieldInfo in userFields)
					{
						int fieldId = userFieldInfo.UserField.FieldId;

						// Custom field columns are assigned from column 12 in the order fields are
						// first met. Their header cells are written on the fly, so the first field
						// column replaces the "User fields" heading.
						if (!userFieldColumn.ContainsKey(fieldId))
						{
							userFieldColumn.Add(fieldId, userFieldColumnPosition);
							userSheet.Range[addressRowStart, userFieldColumnPosition].Value =
								StringHelper.GetAlphanumericTextForExcel(fieldIdFieldText[fieldId]);

							userSheet.Range[addressRowStart, userFieldColumnPosition].ColumnWidth = 20;
							userSheet.Range[addressRowStart, userFieldColumnPosition].CellStyle.ColorIndex = ExcelKnownColors.Lime;
							userSheet.Range[addressRowStart, userFieldColumnPosition].CellStyle.Font.Bold = true;

							userFieldColumnPosition++;
						}
						if (userFieldInfo.UserFieldOptions != null && userFieldInfo.UserFieldOptions.Count > 0)
						{
							StringBuilder optionValues = new StringBuilder();
							foreach (PublicUserFieldOption userFieldOption in userFieldInfo.UserFieldOptions)
							{
								// Every option is written as ", value". Removing one character
								// drops only the first comma, so the text keeps its leading space.
								optionValues.Append(", ");
								optionValues.Append(optionIdOptionValue[userFieldOption.FieldOptionId]);
							}
							optionValues.Remove(0, 1);

							userSheet.Range[rowCount, userFieldColumn[fieldId]].Value =
								StringHelper.GetAlphanumericTextForExcel(optionValues.ToString());
						}
						else
						{
							userSheet.Range[rowCount, userFieldColumn[fieldId]].Value =
								StringHelper.GetAlphanumericTextForExcel(userFieldInfo.UserField.FieldValue);
						}
					}
					rowCount++;
					totalRecords++;
				}

				startRowIndex = endRowIndex + 1;
				// From the second batch on, each range holds exactly BatchSize rows, for example
				// 501 to 1000 when BatchSize is 500.
				endRowIndex = startRowIndex + BatchSize - 1;
				publicUsers = GetSegmentRecipients(segment.Id, startRowIndex, endRowIndex);
				publicUserProfileInfoCollection =
					_userService.GetPublicUserProfileInfoForPublicUsers(publicUsers);

				// This break also covers a null collection, which the while condition would not
				// handle.
				if (publicUserProfileInfoCollection == null || publicUserProfileInfoCollection.Count == 0)
				{
					break;
				}
			}
			RenderSummarySheet(summarySheet, totalRecords);
		}

		/// <summary>
		/// Renders the summary sheet.
		/// </summary>
		/// <param name="workSheet">The work sheet.</param>
		/// <param name="userCount">The user count.</param>
		private void RenderSummarySheet(IWorksheet workSheet, int userCount)
		{
			// The total count goes in cell B14 of the summary sheet.
			workSheet.Range["B14"].Value = "Total Number of public users - " + userCount;
		}
		#endregion
	}
}
