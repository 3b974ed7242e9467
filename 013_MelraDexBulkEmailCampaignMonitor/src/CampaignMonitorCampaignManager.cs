/*
 * Creates, replaces, previews, inspects and withdraws campaigns for the configured client through
 * the createsend library. Every call authenticates with the API key details, and the client and
 * default list IDs come from the shared provider context. Each method builds a fresh Campaign or
 * Client object, so no campaign state is kept between calls. Library exceptions become
 * BulkEmailException with the provider's message and a count of 1. UpdateCampaign calls
 * DeleteCampaign and then CreateCampaign in that order, and UnscheduleAndDeleteCampaign asks
 * IsCampaignDrafted before choosing whether to unschedule.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Threading;
using createsend_dotnet;
using MelraDex.BulkEmail.Interfaces;

namespace MelraDex.BulkEmail.CampaignMonitor.Implementation
{
    /// <summary>
    ///     Campaign Manager Class for Campaign Monitor
    /// </summary>
    public class CampaignMonitorCampaignManager : BaseCampaignMonitor, ICampaignManager
    {
        /// <summary>
        /// Campaign Monitor campaigan can't be removed from queue error code
        /// </summary>
        private const string CampignMonitorCannotUncheduleErrorCode = "341";

        /// <summary>
        /// Constructor for Campaign Monitor Campaign manager
        /// </summary>
        /// <param name="providerContext">Campaign monitor context</param>
        public CampaignMonitorCampaignManager(CampaignMonitorProviderContext providerContext)
            : base(providerContext)
        {
        }

        #region ICampaignManager Members

        /// <summary>
        ///     Creates campaign instance.
        /// </summary>
        /// <param name="listSegments">List segments</param>
        /// <param name="campaignName">Campaign Name</param>
        /// <param name="mailHeader">Email header</param>
        /// <param name="htmlContent">Html email content</param>
        /// <param name="textContent">Plain text email content</param>
        /// <returns>Campaign instance id</returns>
        public string CreateCampaign(ListSegmentCollection listSegments, string campaignName, EmailHeader mailHeader, string htmlContent, string textContent)
        {
            try
            {
                var listIDs = new List<string>();
                var segmentIDs = new List<string>();

                // Segments take precedence over the default list. With two segments the call gets
                // their two segment IDs and an empty list ID list. With zero segments it gets only
                // the default list ID and no segments, so the campaign goes to the whole default
                // list.
                if (listSegments.Count > 0)
                {
                    foreach (ListSegment segmentInfo in listSegments)
                        segmentIDs.Add(segmentInfo.SegmentId);
                }
                else
                {
                    listIDs.Add(CampaignMonitorContext.DefaultListId);
                }
                var campaignId = Campaign.Create(CampaignMonitorAuth, CampaignMonitorContext.ClientId, mailHeader.Subject, campaignName, mailHeader.FromName, 
                    mailHeader.FromEmailAddress, mailHeader.ToEmail, htmlContent, textContent, listIDs, segmentIDs);
                // The returned string is the provider's new campaign ID, which every later call on
                // this campaign needs.
                return campaignId;
            }
            catch (CreatesendException ex)
            {
                // The library stores the parsed error in the exception's Data under "ErrorResult",
                // and its message becomes the text of the BulkEmailException.
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        ///     Deletes campaign by Id
        /// </summary>
        /// <param name="campaignId">Campaign ID</param>
        public void DeleteCampaign(string campaignId)
        {
            // There is no try block here, so a failed delete propagates as the library's own
            // exception. UpdateCampaign relies on its catch to convert that case.
            var campaign = new Campaign(CampaignMonitorAuth, campaignId);
            campaign.Delete();
        }

        /// <summary>
        ///     Sends test campaign
        /// </summary>
        /// <param name="campaignId">Campaign Id</param>
        /// <param name="testEmails">List of test emails</param>
        public void SendTestCampaign(string campaignId, StringCollection testEmails)
        {
            // The library takes a List<string>, so the StringCollection is copied address by
            // address, and an empty collection is passed on as an empty list.
            var emails = new List<string>();
            foreach (string address in testEmails)
                emails.Add(address);

            try
            {
                var campaign = new Campaign(CampaignMonitorAuth, campaignId);
                // The fixed "Fallback" string is passed as the second argument on every preview;
                // callers cannot choose it.
                campaign.SendPreview(emails, "Fallback");
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }


        /// <summary>
        ///     Updates all info in the campaign
        /// </summary>
        /// <param name="campaignId">Campaign ID</param>
        /// <param name="listSegments">List segments</param>
        /// <param name="campaignName">Campaign Name</param>
        /// <param name="mailHeader">Email header</param>
        /// <param name="htmlContent">Html email content</param>
        /// <param name="textContent">Plain text email content</param>
        /// <returns>New campaign Id</returns>
        public string UpdateCampaign(string campaignId, ListSegmentCollection listSegments, string campaignName, EmailHeader mailHeader, string htmlContent, string textContent)
        {
            try
            {
                // The old campaign is deleted before the replacement is created, so the method
                // returns a different ID and the old one stops working. If creation then fails,
                // the old campaign is already gone.
                DeleteCampaign(campaignId);

                int campaignMonitorDeleteTimeout;
                // The setting is in seconds, so "5" pauses 5000 ms before re-creating. A missing
                // or non-numeric setting skips the pause, and "0" sleeps for zero.
                if (int.TryParse(ConfigurationManager.AppSettings["CampaignMonitorDeleteTimeout"], out campaignMonitorDeleteTimeout))
                {
                    Thread.Sleep(campaignMonitorDeleteTimeout * 1000);
                }
               
                // CreateCampaign already wraps its own library errors, so the catch below in
                // practice handles failures from DeleteCampaign.
                return CreateCampaign(listSegments, campaignName, mailHeader, htmlContent, textContent);
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        ///     Gets all segments for the campaign
        /// </summary>
        /// <param name="campaignId">Campaign ID</param>
        /// <returns>Segment IDs</returns>
        public StringCollection GetSegmentsForCampaign(string campaignId)
        {
            try
            {
                var campaign = new Campaign(CampaignMonitorAuth, campaignId);
                // Only segment IDs are collected. A campaign sent to the default list with no
                // segments yields an empty collection.
                List<string> collectionNames = campaign.ListsAndSegments().Segments.Select(cd => cd.SegmentID).ToList();

                StringCollection list = new StringCollection();
                list.AddRange(collectionNames.ToArray());

                return list;
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        ///     Checks is campaign was sent
        /// </summary>
        /// <param name="campaignId">Campaign ID</param>
        /// <returns>Result telling is campaign was sent</returns>
        public bool IsCampaignSent(string campaignId)
        {
            try
            {
                var isSent = false;
                var client = new Client(CampaignMonitorAuth, CampaignMonitorContext.ClientId);
                // A campaign counts as sent when its ID appears in the client's campaign listing.
                // The full listing is fetched on every call and matched by exact ID string.
                var theCampaign = client.Campaigns().FirstOrDefault(c => c.CampaignID == campaignId);
                
                if (theCampaign != null)
                {
                    isSent = true;
                }
                return isSent;
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        ///     Checks is campaign was drafted
        /// </summary>
        /// <param name="campaignId">Campaign ID</param>
        /// <returns>Result telling is campaign drafted</returns>
        public bool IsCampaignDrafted(string campaignId)
        {
            try
            {
                var isDrafted = false;
                var client = new Client(CampaignMonitorAuth, CampaignMonitorContext.ClientId);
                // This is the same lookup as IsCampaignSent, but against the client's drafts. The
                // result is true only when the ID is among them.
                var theDraft = client.Drafts().FirstOrDefault(c => c.CampaignID == campaignId);

                if (theDraft != null)
                {
                    isDrafted = true;
                }
                return isDrafted;
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        /// Unscheduled campaign that is waiting in queue of courier
        /// </summary>
        /// <param name="campaignId">Campaign Id</param>
        public void UnscheduleAndDeleteCampaign(string campaignId)
        {
            try
            {
                var campaign = new Campaign(CampaignMonitorAuth, campaignId);
                // A draft is only deleted, while anything else is unscheduled first and then
                // deleted. IsCampaignDrafted throws BulkEmailException, which this catch does not
                // intercept.
                if (IsCampaignDrafted(campaignId))
                {
                    campaign.Delete();
                }
                else
                {
                    campaign.Unschedule();
                    campaign.Delete();
                }
            }
            catch (CreatesendException ex)
            {
                var errorMessage = "Campaign Monitor error";
                // Provider code 341 is reported as a campaign that can no longer be reverted. Any
                // other code uses the provider's own message.
                if (string.Equals(ex.Error.Code, CampignMonitorCannotUncheduleErrorCode))
                {
                    errorMessage += " Can't revert the campaign. Already Sent";
                }
                else
                {
                    var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                    errorMessage += " " + errorResult.Message;
                }
                throw new BulkEmailException(errorMessage, 1);
            }
        }

        #endregion
    }
}
