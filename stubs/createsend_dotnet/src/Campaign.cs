// Stand-in for createsend_dotnet (Campaign Monitor's client; the service is hosted and can't be had):
// campaigns (create, schedule, unschedule, delete, recipients, summary), kept in memory, written
// from this project's calls. See README, "stubs/".
using System;
using System.Collections.Generic;
using System.Linq;

namespace createsend_dotnet
{
    /// <summary>
    /// One campaign of a client. A campaign is a draft until <see cref="Send"/> schedules it; at
    /// its send time it is sent: its recipients are fixed as the active subscribers of its lists
    /// and segments. No mail leaves this stand-in, so no opens, clicks, bounces or unsubscribes
    /// are ever recorded for a campaign.
    /// </summary>
    public class Campaign
    {
        private readonly AuthenticationDetails _auth;

        public Campaign(AuthenticationDetails auth, string campaignID)
        {
            _auth = auth;
            CampaignID = campaignID;
        }

        public string CampaignID { get; set; }

        /// <summary>
        /// Creates a draft campaign of the client for the given lists and segments (of that
        /// client) and returns its id. Names are unique within a client. htmlUrl and textUrl hold
        /// the content to send, as given.
        /// </summary>
        public static string Create(AuthenticationDetails auth, string clientID, string subject, string name, string fromName, string fromEmail, string replyTo, string htmlUrl, string textUrl, List<string> listIDs, List<string> segmentIDs)
        {
            return CreatesendStore.Run(auth, account =>
            {
                account.CheckClient(clientID);
                if (string.IsNullOrWhiteSpace(name))
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidCampaignFieldCode, "A campaign needs a name.");
                }

                if (string.IsNullOrWhiteSpace(subject))
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidCampaignFieldCode, "A campaign needs a subject.");
                }

                if (account.Campaigns.Values.Any(c => c.ClientId == clientID && c.Name == name))
                {
                    throw CreatesendStore.Error(CreatesendStore.DuplicateCampaignNameCode, "Duplicate Campaign Name");
                }

                if (!CreatesendStore.IsValidEmail(fromEmail))
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidEmailCode, "Invalid From Email Address");
                }

                if (!CreatesendStore.IsValidEmail(replyTo))
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidEmailCode, "Invalid Reply-To Email Address");
                }

                var lists = (listIDs ?? new List<string>()).Distinct().ToList();
                var segments = (segmentIDs ?? new List<string>()).Distinct().ToList();
                if (lists.Count == 0 && segments.Count == 0)
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidListCode, "A campaign needs at least one list or segment.");
                }

                foreach (string listId in lists)
                {
                    if (account.GetList(listId).ClientId != clientID)
                    {
                        throw CreatesendStore.Error(CreatesendStore.InvalidListCode, "Invalid ListID");
                    }
                }

                foreach (string segmentId in segments)
                {
                    if (account.GetList(account.GetSegment(segmentId).ListId).ClientId != clientID)
                    {
                        throw CreatesendStore.Error(CreatesendStore.InvalidSegmentCode, "Invalid SegmentID");
                    }
                }

                var campaign = new CampaignData
                {
                    Id = CreatesendStore.NewId(),
                    ClientId = clientID,
                    Name = name,
                    Subject = subject,
                    FromName = fromName,
                    FromEmail = fromEmail,
                    ReplyTo = replyTo,
                    HtmlContent = htmlUrl,
                    TextContent = textUrl,
                    ListIds = lists,
                    SegmentIds = segments,
                    Created = DateTime.Now
                };
                account.Campaigns.Add(campaign.Id, campaign);
                return campaign.Id;
            });
        }

        /// <summary>
        /// Schedules a draft to be sent at sendDate (at once when that time has passed);
        /// confirmationEmail (one address, or several separated by commas) is recorded as the
        /// address to confirm the sending to.
        /// </summary>
        public void Send(string confirmationEmail, DateTime sendDate)
        {
            CreatesendStore.Run(_auth, account =>
            {
                CampaignData campaign = account.GetCampaign(CampaignID);
                if (!campaign.IsDraft)
                {
                    throw CreatesendStore.Error(CreatesendStore.CampaignNotDraftCode, "Campaign Not Draft: it is already scheduled or sent.");
                }

                string[] confirmations = (confirmationEmail ?? string.Empty).Split(',').Select(a => a.Trim()).ToArray();
                if (!confirmations.All(CreatesendStore.IsValidEmail))
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidEmailCode, "Invalid Confirmation Email Address");
                }

                campaign.ConfirmationEmail = string.Join(",", confirmations);
                campaign.ScheduledDate = sendDate.Kind == DateTimeKind.Utc ? sendDate.ToLocalTime() : sendDate;
                account.SendIfDue(campaign);
            });
        }

        /// <summary>
        /// Takes a scheduled campaign back to draft. A draft can't be unscheduled, nor can a
        /// campaign that was sent (error 341).
        /// </summary>
        public void Unschedule()
        {
            CreatesendStore.Run(_auth, account =>
            {
                CampaignData campaign = account.GetCampaign(CampaignID);
                if (campaign.IsSent)
                {
                    throw CreatesendStore.Error(CreatesendStore.CampaignCannotBeUnscheduledCode, "Campaign cannot be unscheduled: it has been sent.");
                }

                if (campaign.IsDraft)
                {
                    throw CreatesendStore.Error(CreatesendStore.CampaignNotScheduledCode, "Campaign Not Scheduled");
                }

                campaign.ScheduledDate = null;
                campaign.ConfirmationEmail = null;
            });
        }

        /// <summary>
        /// Deletes the campaign, whatever its state.
        /// </summary>
        public void Delete()
        {
            CreatesendStore.Run(_auth, account =>
            {
                account.Campaigns.Remove(account.GetCampaign(CampaignID).Id);
            });
        }

        /// <summary>
        /// Checks a request for a preview to the given addresses. The stand-in sends no mail, so
        /// no preview is delivered.
        /// </summary>
        public void SendPreview(List<string> recipients, string personalize)
        {
            CreatesendStore.Run(_auth, account =>
            {
                account.GetCampaign(CampaignID);
                if (recipients == null || recipients.Count == 0 || !recipients.All(CreatesendStore.IsValidEmail))
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidEmailCode, "Invalid Preview Recipients");
                }
            });
        }

        /// <summary>
        /// The lists and segments the campaign is for.
        /// </summary>
        public CampaignListsAndSegments ListsAndSegments()
        {
            return CreatesendStore.Run(_auth, account =>
            {
                CampaignData campaign = account.GetCampaign(CampaignID);
                return new CampaignListsAndSegments
                {
                    Lists = campaign.ListIds.Select(id => new BasicList { ListID = id }).ToList(),
                    Segments = campaign.SegmentIds.Select(id =>
                    {
                        SegmentData segment;
                        account.Segments.TryGetValue(id, out segment);
                        return new BasicSegment { SegmentID = id, ListID = segment == null ? null : segment.ListId, Title = segment == null ? null : segment.Title };
                    }).ToList()
                };
            });
        }

        /// <summary>
        /// Who the campaign was sent to, ordered by "email" or "list" ("asc" or "desc"); empty
        /// before it is sent.
        /// </summary>
        public PagedResult<CampaignRecipient> Recipients(int page, int pageSize, string orderField, string orderDirection)
        {
            return CreatesendStore.Run(_auth, account =>
            {
                CampaignData campaign = account.GetCampaign(CampaignID);
                IEnumerable<CampaignRecipient> recipients = campaign.Recipients ?? new List<CampaignRecipient>();
                Func<CampaignRecipient, string> key = string.Equals(orderField, "list", StringComparison.OrdinalIgnoreCase)
                    ? (Func<CampaignRecipient, string>)(r => r.ListID)
                    : (r => r.EmailAddress.ToLowerInvariant());
                List<CampaignRecipient> ordered = (CreatesendStore.IsDescending(orderDirection) ? recipients.OrderByDescending(key, StringComparer.Ordinal) : recipients.OrderBy(key, StringComparer.Ordinal)).ToList();
                int numberOfPages;
                CampaignRecipient[] results = CreatesendStore.Page(ordered, page, pageSize, out numberOfPages);
                return new PagedResult<CampaignRecipient>
                {
                    NumberOfPages = numberOfPages,
                    Results = results.Select(r => new CampaignRecipient { EmailAddress = r.EmailAddress, ListID = r.ListID }).ToArray()
                };
            });
        }

        /// <summary>
        /// Opens of the campaign since fromDate: none are ever recorded (no mail leaves the
        /// stand-in).
        /// </summary>
        public PagedResult<CampaignOpenDetail> Opens(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return NoEvents<CampaignOpenDetail>(page, pageSize);
        }

        /// <summary>
        /// Clicks on the campaign's links since fromDate: none are ever recorded.
        /// </summary>
        public PagedResult<CampaignClickDetail> Clicks(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return NoEvents<CampaignClickDetail>(page, pageSize);
        }

        /// <summary>
        /// Unsubscribes through the campaign since fromDate: none are ever recorded.
        /// </summary>
        public PagedResult<CampaignUnsubscribeDetail> Unsubscribes(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return NoEvents<CampaignUnsubscribeDetail>(page, pageSize);
        }

        /// <summary>
        /// Bounces of the campaign's mail since fromDate: none are ever recorded.
        /// </summary>
        public PagedResult<CampaignBounceDetail> Bounces(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection)
        {
            return NoEvents<CampaignBounceDetail>(page, pageSize);
        }

        /// <summary>
        /// Counts of the campaign: its recipients (0 before it is sent) and its opens.
        /// </summary>
        public CampaignSummary Summary()
        {
            return CreatesendStore.Run(_auth, account =>
            {
                CampaignData campaign = account.GetCampaign(CampaignID);
                return new CampaignSummary
                {
                    Recipients = campaign.Recipients == null ? 0 : campaign.Recipients.Count,
                    TotalOpened = 0
                };
            });
        }

        private PagedResult<T> NoEvents<T>(int page, int pageSize)
        {
            return CreatesendStore.Run(_auth, account =>
            {
                account.GetCampaign(CampaignID);
                int numberOfPages;
                T[] results = CreatesendStore.Page(new List<T>(), page, pageSize, out numberOfPages);
                return new PagedResult<T> { NumberOfPages = numberOfPages, Results = results };
            });
        }
    }
}
