using System;
using System.Web.Security;
using System.Data.Common;
using System.Xml.Xsl;
using System.Security.Principal;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Services.Interfaces
{
    public interface IBulkEmailService
    {
        /// <summary>
        /// Gets the campaign types.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns></returns>
        CampaignTypeCollection GetCampaignTypes(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder);

        /// <summary>
        /// Saves the segment recipients.
        /// </summary>
        /// <param name="segment">The segment.</param>
        /// <param name="emailsEntityCollection">The emails entity collection.</param>
        void SaveSegmentRecipients(Segment segment, StringEntityCollection emailsEntityCollection);

        /// <summary>
        /// Builds the campaign segment information.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        CampaignSegmentInformation BuildCampaignSegmentInformation(int campaignId);

        /// <summary>
        /// Gets the campaign types.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        CampaignTypeCollection GetCampaignTypes(int siteId);

        /// <summary>
        /// Gets the campaign.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        Campaign GetCampaign(int campaignId);

        /// <summary>
        /// Saves the type of the bulk email.
        /// </summary>
        /// <param name="bulkEmailType">Type of the bulk email.</param>
        void SaveBulkEmailType(BulkEmailType bulkEmailType);

        /// <summary>
        /// Gets the bulk email types.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        BulkEmailTypeCollection GetBulkEmailTypes(int siteId);

        /// <summary>
        /// Gets the bulk email type.
        /// </summary>
        /// <param name="bulkEmailTypeId">The type id.</param>
        /// <returns></returns>
        BulkEmailType GetBulkEmailType(int bulkEmailTypeId);

        /// <summary>
        /// Gets the campaign content data.
        /// </summary>
        /// <param name="campaignContentDataId">The campaign content data id.</param>
        /// <returns></returns>
        CampaignContentData GetCampaignContentData(int campaignContentDataId);

        /// <summary>
        /// Gets the type of the campaign.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <returns></returns>
        CampaignType GetCampaignType(int campaignTypeId);

        /// <summary>
        /// Saves the campaign content data.
        /// </summary>
        /// <param name="campaignContentData">The campaign content data.</param>
        void SaveCampaignContentData(CampaignContentData campaignContentData);

        /// <summary>
        /// Deletes the campaign content data.
        /// </summary>
        /// <param name="campaignContentDataId">The campaign content data id.</param>
        void DeleteCampaignContentData(int campaignContentDataId);

        /// <summary>
        /// Saves the type of the campaign.
        /// </summary>
        /// <param name="campaignType">Type of the campaign.</param>
        void SaveCampaignType(CampaignType campaignType);

        /// <summary>
        /// Gets the campaign content data.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <param name="campaignTypeContentGroupId">The campaign type content group id.</param>
        /// <returns></returns>
        CampaignContentDataCollection GetCampaignContentDataList(int campaignId, int campaignTypeContentGroupId);

        /// <summary>
        /// Gets the email templates.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <returns></returns>
        EmailTemplateCollection GetEmailTemplatesByCampaignTypeId(int campaignTypeId);

        /// <summary>
        /// Gets the email templates.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        EmailTemplateCollection GetEmailTemplates(int siteId);

        /// <summary>
        /// Gets the email templates.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns></returns>
        EmailTemplateCollection GetEmailTemplatesWithSorting(int siteId, string sortBy, string sortOrder);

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
        /// <param name="filterCampaignYear">The filter for campaign year.</param> 
        /// <param name="associatedArticle">The filter for article associated with campaign</param> 
        /// <returns></returns>
        CampaignCollection GetCampaigns(int campaignId
                                        , int siteId
                                        , string filterCampaignName
                                        , string filterCampaignStatus
                                        , int? filterCampaignTypeId
                                        , bool? filterIsPrivate
                                        , int pageSize
                                        , int pageIndex
                                        , string sortBy
                                        , string sortOrder
                                        , string scheduledDate
                                        , int vendorId
                                        , int? filterCampaignYear
                                        , int? associatedArticle);

        /// <summary>
        /// Gets the email template.
        /// </summary>
        /// <param name="emailTemplateId">The email template id.</param>
        /// <returns></returns>
        EmailTemplate GetEmailTemplate(int emailTemplateId);

        /// <summary>
        /// Deletes the campaign type.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        void DeleteCampaignType(int campaignTypeId);

        /// <summary>
        /// Deletes the schedule of the campaign.
        /// </summary>
        /// <param name="schedule">The schedule.</param>
        void DeleteScheduleTypeByScheduleId(Schedule schedule);

        /// <summary>
        /// Deletes the campaign.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        void DeleteCampaign(int campaignId);

        /// <summary>
        /// Saves the email template.
        /// </summary>
        /// <param name="emailTemplate">The email template.</param>
        void SaveEmailTemplate(EmailTemplate emailTemplate);

        /// <summary>
        /// Gets the campaign types for bulk email type.
        /// </summary>
        /// <param name="bulkEmailTypeId">The bulkEmail type id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns></returns>
        CampaignTypeCollection GetCampaignTypesForBulkEmailType(int bulkEmailTypeId, int pageSize, int pageIndex, string sortBy, string sortOrder);

        /// <summary>
        /// Deletes the email template and pane.
        /// </summary>
        /// <param name="templateId">The template id.</param>
        void DeleteEmailTemplateAndPane(int templateId);

        /// <summary>
        /// Gets the campaign type email templates.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <returns></returns>
        CampaignTypeEmailTemplateCollection GetCampaignTypeEmailTemplates(int campaignTypeId);

        /// <summary>
        /// Saves the campaign type email templates.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <param name="campaignTypeEmailTemplates">The campaign type email templates.</param>
        void SaveCampaignTypeEmailTemplates(int campaignTypeId, CampaignTypeEmailTemplateCollection campaignTypeEmailTemplates);

        /// <summary>
        /// Gets the email template panes.
        /// </summary>
        /// <param name="emailTemplateId">The email template id.</param>
        /// <returns></returns>
        EmailTemplatePaneCollection GetEmailTemplatePanes(int emailTemplateId);

        /// <summary>
        /// Saves the email template panes.
        /// </summary>
        /// <param name="emailTemplateId">The email template id.</param>
        /// <param name="emailTemplatePanes">The email template panes.</param>
        void SaveEmailTemplatePanes(int emailTemplateId, EmailTemplatePaneCollection emailTemplatePanes);

        /// <summary>
        /// Gets the campaign content list.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <returns></returns>
        CampaignContentCollection GetCampaignContentList(ContentType contentType, int contentId);

        /// <summary>
        /// Saves the campaign contents.
        /// </summary>
        /// <param name="campaignContentList">The campaign content list.</param>
        void SaveCampaignContents(CampaignContentCollection campaignContentList);

        /// <summary>
        /// Deletes the campaign schedule.
        /// </summary>
        /// <param name="campaignScheduleId">The campaign schedule id.</param>
        void DeleteCampaignSchedule(int campaignScheduleId);

        /// <summary>
        /// Gets the campaign type content groups by campaign type id.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <returns></returns>
        CampaignTypeContentGroupCollection GetCampaignTypeContentGroupsByCampaignTypeId(int campaignTypeId);

        /// <summary>
        /// Gets the campaign type content group.
        /// </summary>
        /// <param name="campaignTypeContentGroupId">The campaign type content group id.</param>
        /// <returns></returns>
        CampaignTypeContentGroup GetCampaignTypeContentGroup(int campaignTypeContentGroupId);

        /// <summary>
        /// Saves the campaign type content group.
        /// </summary>
        /// <param name="campaignTypeContentGroup">The campaign type content group.</param>
        void SaveCampaignTypeContentGroup(CampaignTypeContentGroup campaignTypeContentGroup);

        /// <summary>
        /// Deletes the campaign type content group.
        /// </summary>
        /// <param name="contentGroupId">The content group id.</param>
        void DeleteCampaignTypeContentGroup(int contentGroupId);

        /// <summary>
        /// Gets the campaign user.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <param name="userId">The user id.</param>
        /// <returns></returns>
        CampaignUser GetCampaignUser(int campaignId, int userId);

        /// <summary>
        /// Saves the campaign user.
        /// </summary>
        /// <param name="campaignUser">The campaign user.</param>
        void SaveCampaignUser(CampaignUser campaignUser);

        /// <summary>
        /// Gets the campaigns by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="endRowIndex">End index of the row.</param>
        /// <returns></returns>
        CampaignCollection GetCampaigns(int? siteId, int startRowIndex, int endRowIndex);

        /// <summary>
        /// Gets the campaign users.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        CampaignUserCollection GetCampaignUsers(int campaignId);

        /// <summary>
        /// Gets the campaign user information list.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        CampaignUserInformationCollection GetCampaignUserInformationList(int campaignId);

        /// <summary>
        /// Deletes the campaign user.
        /// </summary>
        /// <param name="campaignUserId">The campaign user id.</param>
        void DeleteCampaignUser(int campaignUserId);

        /// <summary>
        /// Gets the daily schedule.
        /// </summary>
        /// <param name="scheduleId">The schedule id.</param>
        /// <returns></returns>
        DailySchedule GetDailySchedule(int scheduleId);

        /// <summary>
        /// Saves the campaign.
        /// </summary>
        /// <param name="campaign">The campaign.</param>
        void SaveCampaign(Campaign campaign);

        /// <summary>
        /// Gets the campaign owner emails.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        EmailCollection GetCampaignOwnerEmails(int campaignId);

        /// <summary>
        /// Gets the weeklySchedule.
        /// </summary>
        /// <param name="scheduleId">The schedule id.</param>
        /// <returns></returns>
        WeeklySchedule GetWeeklySchedule(int scheduleId);

        /// <summary>
        /// Gets the monthly schedule.
        /// </summary>
        /// <param name="scheduleId">The schedule id.</param>
        /// <returns></returns>
        MonthlySchedule GetMonthlySchedule(int scheduleId);

        /// <summary>
        /// Gets the onetime schedule.
        /// </summary>
        /// <param name="scheduleId">The schedule id.</param>
        /// <returns></returns>
        OnetimeSchedule GetOnetimeSchedule(int scheduleId);

        /// <summary>
        /// Gets the bulkEmail lists.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        BulkEmailListCollection GetBulkEmailLists(int siteId);

        /// <summary>
        /// Gets the list without paging.
        /// </summary>
        /// <returns></returns>
        BulkEmailListCollection GetBulkEmailLists();

        /// <summary>
        /// Gets the bulkEmail list.
        /// </summary>
        /// <param name="bulkEmailListId">The bulk email list id.</param>
        /// <returns></returns>
        BulkEmailList GetBulkEmailList(int bulkEmailListId);

        /// <summary>
        /// Gets the bulkEmail list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="provider">Name of the provider.</param>
        /// <returns></returns>
        BulkEmailList GetBulkEmailList(int siteId, EmailProvider provider);

        /// <summary>
        /// Saves the bulkEmail list.
        /// </summary>
        /// <param name="bulkEmailList">The bulk email list.</param>
        void SaveBulkEmailList(BulkEmailList bulkEmailList);

        /// <summary>
        /// Saves the campaign statistic data.
        /// </summary>
        /// <param name="campaignStatistic">The campaign statistic.</param>
        void SaveCampaignStatisticData(CampaignStatistic campaignStatistic);

        /// <summary>
        /// Saves the bulk email type field.
        /// </summary>
        /// <param name="bulkEmailTypeField">The bulk email type field.</param>
        void SaveBulkEmailTypeField(BulkEmailTypeField bulkEmailTypeField);

        /// <summary>
        /// Deletes the bulk email type field.
        /// </summary>
        /// <param name="bulkEmailTypeFieldId">The bulk email type field id.</param>
        void DeleteBulkEmailTypeField(int bulkEmailTypeFieldId);

        /// <summary>
        /// Deletes the type of the bulk email and field.
        /// </summary>
        /// <param name="bulkEmailTypeId">The bulk email type id.</param>
        void DeleteBulkEmailTypeAndField(int bulkEmailTypeId);

        /// <summary>
        /// Gets the bulkEmail type fields.
        /// </summary>
        /// <param name="bulkEmailTypeId">The bulk email type id.</param>
        /// <returns></returns>
        BulkEmailTypeFieldCollection GetBulkEmailTypeFields(int bulkEmailTypeId);

        /// <summary>
        /// Gets the bulkEmail type field.
        /// </summary>
        /// <param name="bulkEmailTypeId">The bulk email type id.</param>
        /// <param name="fieldId">The field id.</param>
        /// <returns></returns>
        BulkEmailTypeField GetBulkEmailTypeField(int bulkEmailTypeId, int fieldId);

        /// <summary>
        /// Gets the type of the bulk email type fields for the site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        BulkEmailTypeFieldCollection GetBulkEmailTypeFieldsForTheSite(int siteId);

        /// <summary>
        /// Saves the campaign type schedule.
        /// </summary>
        /// <param name="campaignType">Type of the campaign.</param>
        /// <param name="schedule">The schedule.</param>
        /// <param name="onetimeSchedule">The onetime schedule.</param>
        void SaveCampaignTypeSchedule(CampaignType campaignType, Schedule schedule, OnetimeSchedule onetimeSchedule);
        
        /// <summary>
        /// Saves the campaign type schedule.
        /// </summary>
        /// <param name="campaignType">Type of the campaign.</param>
        /// <param name="schedule">The schedule.</param>
        /// <param name="dailySchedule">The daily schedule.</param>
        void SaveCampaignTypeSchedule(CampaignType campaignType, Schedule schedule, DailySchedule dailySchedule);

        /// <summary>
        /// Saves the campaign type schedule.
        /// </summary>
        /// <param name="campaignType">Type of the campaign.</param>
        /// <param name="schedule">The schedule.</param>
        /// <param name="weeklySchedule">The weeklySchedule.</param>
        void SaveCampaignTypeSchedule(CampaignType campaignType, Schedule schedule, WeeklySchedule weeklySchedule);

        /// <summary>
        /// Saves the campaign type schedule.
        /// </summary>
        /// <param name="campaignType">Type of the campaign.</param>
        /// <param name="schedule">The schedule.</param>
        /// <param name="monthlySchedule">The monthly schedule.</param>
        void SaveCampaignTypeSchedule(CampaignType campaignType, Schedule schedule, MonthlySchedule monthlySchedule);

        /// <summary>
        /// Deletes the type of the schedule.
        /// </summary>
        /// <param name="schedule">The schedule.</param>
        void DeleteScheduleType(Schedule schedule);

        /// <summary>
        /// Saves the campaign content.
        /// </summary>
        /// <param name="campaignContent">Content of the campaign.</param>
        void SaveCampaignContent(CampaignContent campaignContent);

        /// <summary>
        /// Gets the campaign content for the supplied content and pane.
        /// </summary>
        /// <param name="contentType">The type of the contentId.</param>
        /// <param name="contentId">The contentId id.</param>  
        /// <param name="pane">The pane.</param>  
        /// <returns></returns>
        CampaignContent GetCampaignContent(ContentType contentType, int contentId, string pane);

        /// <summary>
        /// Gets the email template pane.
        /// </summary>
        /// <param name="emailTemplatePaneId">The email template pane id.</param>
        /// <returns></returns>
        EmailTemplatePane GetEmailTemplatePane(int emailTemplatePaneId);

        /// <summary>
        /// Deletes the email template pane.
        /// </summary>
        /// <param name="emailTemplatePaneId">The email template pane id.</param>
        void DeleteEmailTemplatePane(int emailTemplatePaneId);

        /// <summary>
        /// Saves the email template pane.
        /// </summary>
        /// <param name="emailTemplatePane">The email template pane.</param>
        void SaveEmailTemplatePane(EmailTemplatePane emailTemplatePane);

        /// <summary>
        /// Gets the date of the next campaign.
        /// </summary>
        /// <param name="campaignType">Type of the campaign.</param>
        /// <param name="campaign">The campaign.</param>
        /// <returns></returns>
        DateTime? NextCampaignScheduledDate(CampaignType campaignType, Campaign campaign);

        /// <summary>
        /// Gets the campaign content data list.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        CampaignContentDataCollection GetCampaignContentDataList(int campaignId);
         
        /// <summary>
        /// Processes the HTML template.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        string ProcessHtmlTemplate(int campaignId);

        /// <summary>
        /// Processes the text template.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        string ProcessTextTemplate(int campaignId);

        /// <summary>
        /// Processes the email template.
        /// </summary>
        /// <param name="emailTemplateId">The email template id.</param>
        /// <returns></returns>
        String ProcessEmailTemplate(int emailTemplateId);

        /// <summary>
        /// Gets the template pane content.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="emailTemplateId">The email template id.</param>
        /// <param name="pane">The pane.</param>
        /// <returns></returns>
        CampaignContent GetTemplatePaneContent(ContentType contentType, int contentId, int emailTemplateId, string pane);

        /// <summary>
        /// Deletes the weekly schedules.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteWeeklySchedules(int siteId);

        /// <summary>
        /// Deletes the campaign type content groups by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignTypeContentGroupsBySiteId(int siteId);

        /// <summary>
        /// Deletes the campaign users.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignUsers(int siteId);

        /// <summary>
        /// Deletes the campaign statistic by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignStatisticBySiteId(int siteId);

        /// <summary>
        /// Duplicates the campaign.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        Campaign DuplicateCampaign(int campaignId);

        /// <summary>
        /// Deletes the campaign contents.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignContents(int siteId);

        /// <summary>
        /// Deletes the bulkEmail type field by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteBulkEmailTypeFieldBySiteId(int siteId);

        /// <summary>
        /// Deletes the campaign content data by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignContentDataBySiteId(int siteId);

        /// <summary>
        /// Deletes the email templates.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteEmailTemplates(int siteId);

        /// <summary>
        /// Deletes the campaign type email templates.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignTypeEmailTemplates(int siteId);

        /// <summary>
        /// Deletes the bulkEmail lists.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteBulkEmailLists(int siteId);

        /// <summary>
        /// Deletes the campaigns.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaigns(int siteId);

        /// <summary>
        /// Deletes the campaign types.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignTypes(int siteId);

        /// <summary>
        /// Deletes the bulkEmail types.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteBulkEmailTypes(int siteId);

        /// <summary>
        /// Deletes the onetime schedules.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteOnetimeSchedules(int siteId);

        /// <summary>
        /// Deletes the monthly schedules.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteMonthlySchedules(int siteId);


        /// <summary>
        /// Deletes the daily schedules.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteDailySchedules(int siteId);

        /// <summary>
        /// Deletes the email template panes.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteEmailTemplatePanes(int siteId);

        /// <summary>
        /// Gets the campaigns.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="filterCampaignStatus">The filter campaign status.</param>
        /// <param name="filterBulkEmailTypeId">The filter bulkEmail type id.</param>
        /// <param name="isPrivate">The is private.</param>
        /// <returns></returns>
        CampaignCollection GetCampaigns(int siteId
                                        , CampaignStatus? filterCampaignStatus
                                        , int filterBulkEmailTypeId
                                        , bool? isPrivate);

        /// <summary>
        /// Sends the campaign status change email.
        /// </summary>
        /// <param name="campaign">The campaign.</param>
        /// <param name="user">The user.</param>
        void SendCampaignStatusChangeEmail(Campaign campaign, User user);

        /// <summary>
        /// Sends the deployment date reminder email.
        /// </summary>
        /// <param name="campaign">The campaign.</param>
        void SendDeploymentDateReminderEmail(Campaign campaign);

        /// <summary>
        /// Sends the schedule date passed mail.
        /// </summary>
        /// <param name="campaign">The campaign.</param>
        void SendScheduleDatePassedMail(Campaign campaign);

        /// <summary>
        /// Sends the user synchronization errors.
        /// </summary>
        /// <param name="campaign">The campaign.</param>
        /// <param name="message">The message.</param>
        void SendUserSynchronizationErrors(Campaign campaign, string message);

        /// <summary>
        /// Gets the campaign owner email addresses.
        /// </summary>
        /// <param name="campaign">The campaign.</param>
        /// <returns></returns>
        System.Net.Mail.MailAddressCollection GetCampaignOwnerEmailAddresses(Campaign campaign);

        /// <summary>
        /// Creates the next campaign.
        /// </summary>
        /// <param name="campaign">The campaign.</param>
        void CreateNextCampaign(Campaign campaign);

        /// <summary>
        /// Clones the campaign type.
        /// </summary>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <returns></returns>
        CampaignType CloneCampaignType(int campaignTypeId);

        /// <summary>
        /// Clones the email template.
        /// </summary>
        /// <param name="emailTemplateId">The email template id.</param>
        /// <returns></returns>
        EmailTemplate CloneEmailTemplate(int emailTemplateId);

        /// <summary>
        /// Clones the campaign.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        Campaign CloneCampaign(int campaignId);

        /// <summary>
        /// Gets the schedule detail.
        /// </summary>
        /// <param name="scheduleId">The schedule id.</param>
        /// <returns></returns>
        String GetScheduleDetail(int scheduleId);

        /// <summary>
        /// Gets the campaign statistic information list.
        /// </summary>
        /// <param name="campaignStatistics">The campaign statistic list.</param>
        /// <returns></returns>
        CampaignStatisticInformationCollection GetCampaignStatisticInformationList(CampaignStatisticCollection campaignStatistics);

        /// <summary>
        /// Saves the campaign fixed URL
        /// </summary>
        /// <param name="campaign">The campaign instance to save the FixedURL for</param>
        void SaveCampaignFixedUrl(Campaign campaign);

        /// <summary>
        /// Gets the campaign statistic data by campaign id.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns>Requested campaign statistics data</returns>
        CampaignStatistic GetCampaignStatisticsForCampaign(int campaignId);

        /// <summary>
        /// Gets the type of the bulk email type list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startRowIndex">Start index of the row.</param>
        /// <param name="endRowIndex">End index of the row.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns>
        /// The type list.
        /// </returns>
        BulkEmailTypeCollection GetBulkEmailTypes(int siteId
                                                    , int startRowIndex
                                                    , int endRowIndex
                                                    , string sortBy
                                                    , string sortOrder);

        /// <summary>
        /// Gets the BulkEmail type field for the bulkEmail type id.
        /// </summary>
        /// <param name="bulkEmailTypeId">The type id.</param>
        /// <returns>
        /// The type field with the give type id.
        /// </returns>
        BulkEmailTypeField GetBulkEmailTypeField(int bulkEmailTypeId);

        /// <summary>
        /// Deletes the campaign content.
        /// </summary>
        /// <param name="campaignContentId">The campaign content id.</param>
        void DeleteCampaignContent(int campaignContentId);

        /// <summary>
        /// Gets the campaigns by bulkEmail type and sorting, paging, filtering parameters
        /// </summary>
        /// <param name="bulkEmailTypeIds">The comma seperated bulkEmailty Ids</param>
        /// <param name="sortBy">The sort by column name</param>
        /// <param name="sortOrder">The sort order input</param>
        /// <param name="isUserSpecific">if user specific</param>
        /// <param name="startIndex">The start index for paging</param>
        /// <param name="endIndex">The end index for paging</param>
        /// <param name="userId">The user id</param>
        /// <param name="campaignTypeId">The campaignType Id to filter the campaign with</param>
        /// <param name="startDate">The start date when the campaign is to be send to</param>
        /// <param name="endDate">The end date when the campaign is send</param>
        /// <param name="campaignName">The name of the campaign to filter the campaigns</param>
        /// <returns>The campaigns for the seearch criteria passed sorted, paged and filtered</returns>
        CampaignCollection GetCampaignsByBulkEmailTypeAndSortingFilteringParameters(string bulkEmailTypeIds
                                                                                    , CampaignArchiveListSortBy sortBy
                                                                                    , CampaignArchiveListSortOrder sortOrder
                                                                                    , bool isUserSpecific
                                                                                    , int startIndex
                                                                                    , int endIndex
                                                                                    , int userId
                                                                                    , int? campaignTypeId
                                                                                    , DateTime? startDate
                                                                                    , DateTime? endDate
                                                                                    , string campaignName);

        /// <summary>
        /// Gets the campaign types by BulkEmail type ids.
        /// </summary>
        /// <param name="bulkEmailTypeIds">The comma seperated bulkEmailty Ids</param>
        /// <returns></returns>
        CampaignTypeCollection GetCampaignTypesByBulkEmailTypeIds(string bulkEmailTypeIds);

        /// <summary>
        /// Gets the mail addresses from emails collection class.
        /// </summary>
        /// <param name="emails">The emails collection class</param>
        /// <returns>The mail address collection</returns>
        System.Net.Mail.MailAddressCollection GetMailAddresses(EmailCollection emails);

        /// <summary>
        /// Gets the universal campaign schedule time.
        /// </summary>
        /// <param name="campaign">The campaign for which the Universal schedule date to be fetched.</param>
        /// <returns>the complete schedule information for the campaign.</returns>
        DateTime? GetUniversalCampaignScheduleTime(Campaign campaign);

        /// <summary>
        /// Gets the campaigns by site id and campaign Status.
        /// </summary>
        /// <param name="siteId">The site id.</param> 
        /// <param name="status">The campaign status.</param>
        /// <returns>CampaignCollection</returns>
        CampaignCollection GetCampaigns(int siteId, CampaignStatus status);

        /// <summary>
        /// Gets the campaign recipients for campaigns.
        /// </summary>
        /// <param name="status">The campaign status.</param>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        CampaignRecipientCollection GetCampaignRecipientsForCampaigns(CampaignStatus status, int siteId);

        /// <summary>
        /// Deletes the campaign recipients by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignRecipientsBySiteId(int siteId);

        /// <summary>
        /// Deletes the campaign segments by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignSegmentsBySiteId(int siteId);

        /// <summary>
        /// Deletes the segments by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteSegmentsBySiteId(int siteId);

        /// <summary>
        /// Deletes the segment additional emails by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteSegmentAdditionalEmailsBySiteId(int siteId);

        /// <summary>
        /// Deletes the segment conditions by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteSegmentConditionsBySiteId(int siteId);

        /// <summary>
        /// Deletes the segment fields by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteSegmentFieldsBySiteId(int siteId);

        /// <summary>
        /// Saves the segment.
        /// </summary>
        /// <param name="segment">The segment.</param>
        void SaveSegment(Segment segment);

        /// <summary>
        /// Gets the segment.
        /// </summary>
        /// <param name="segmentId">The segment id.</param>
        /// <returns></returns>
        Segment GetSegment(int segmentId);

        /// <summary>
        /// Gets the segments by site id with filtering and paging.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <param name="segmentName">Name of the segment.</param>
        /// <param name="segmentTypeId">The segment type id.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <param name="campaignStatus">The campaign status.</param>
        /// <returns></returns>
        SegmentCollection GetSegmentsBySiteIdFilteringAndPaging(int siteId
                                                                , int startIndex
                                                                , int endIndex
                                                                , string segmentName
                                                                , int? segmentTypeId
                                                                , string sortBy
                                                                , string sortOrder
                                                                , int campaignStatus);

        /// <summary>
        /// Gets the segment field.
        /// </summary>
        /// <param name="segmentId">The segment id.</param>
        /// <returns></returns>
        SegmentField GetSegmentField(int segmentId);

        /// <summary>
        /// Gets the segment condition.
        /// </summary>
        /// <param name="segmentConditionId">The segment condition id.</param>
        /// <returns></returns>
        SegmentCondition GetSegmentCondition(int segmentConditionId);

        /// <summary>
        /// Saves the segment field.
        /// </summary>
        /// <param name="segmentField">The segment field.</param>
        void SaveSegmentField(SegmentField segmentField);

        /// <summary>
        /// Saves the segment condition.
        /// </summary>
        /// <param name="segmentCondition">The segment condition.</param>
        void SaveSegmentCondition(SegmentCondition segmentCondition);

        /// <summary>
        /// Deletes the segment.
        /// </summary>
        /// <param name="segmentId">The segment id.</param>
        void DeleteSegment(int segmentId);

        /// <summary>
        /// Deletes the campaign recipient click urls.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignRecipientClickUrls(int siteId);

        /// <summary>
        /// Gets the campaign recipients.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <returns></returns>
        CampaignRecipientCollection GetCampaignRecipients(int campaignId);

        /// <summary>
        /// Deletes the campaign recipients.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteCampaignRecipients(int siteId);

        /// <summary>
        /// Gets the campaigns by site id, campaign type and content id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        CampaignCollection GetCampaignsBySiteIdCampaignTypeContentId(int siteId, int campaignTypeId, int contentId, int pageSize, int pageIndex);

        /// <summary>
        /// Gets the campaign content data by campaign id, content id and content type.
        /// </summary>
        /// <param name="campaignId">The campaign id.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <returns></returns>
        CampaignContentDataCollection GetCampaignContentDataByCampaignIdContentIdContentType(int campaignId, int contentId, ContentType contentType);

        /// <summary>
        /// Gets the segment conditions by field type.
        /// </summary>
        /// <param name="fieldType">The field type.</param>
        /// <returns></returns>
        SegmentConditionCollection GetSegmentConditionsByFieldType(int fieldType);

        /// <summary>
        /// Gets the campaign recipients preview.
        /// </summary>
        /// <param name="campaignSegmentInformation">The campaign segment information.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns></returns>
        StringEntityCollection GetCampaignRecipientsPreview(CampaignSegmentInformation campaignSegmentInformation, int startIndex, string searchText, int endIndex);

        /// <summary>
        /// Gets the campaigns by site id, campaign type and content group id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="campaignTypeId">The campaign type id.</param>
        /// <param name="contentGroupId">The content group id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        CampaignCollection GetCampaignsBySiteIdCampaignTypeContentGroupId(int siteId, int campaignTypeId, int contentGroupId, int pageSize, int pageIndex);

        /// <summary>
        /// Gets the campaign content data by content id and content type.
        /// </summary>
        /// <param name="contentId">The content id.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <returns></returns>
        CampaignContentDataCollection GetCampaignContentDataByContentIdContentType(int contentId, ContentType contentType);

        /// <summary>
        /// Gets the segment recipients.
        /// </summary>
        /// <param name="segmentId">The segment id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns></returns>
        PublicUserCollection GetSegmentRecipients(int segmentId, int startIndex, int endIndex);

        /// <summary>
        /// Deletes the campaign user by user id.
        /// </summary>
        /// <param name="userId">The user id.</param>
        void DeleteCampaignUserByUserId(int userId);
    }
}
