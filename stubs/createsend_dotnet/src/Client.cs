// Stand-in for createsend_dotnet (Campaign Monitor's client; the service is hosted and can't be had):
// a client's sent and draft campaigns, kept in memory, written from this project's calls. See
// README, "stubs/".
using System.Collections.Generic;
using System.Linq;

namespace createsend_dotnet
{
    /// <summary>
    /// One client of the account.
    /// </summary>
    public class Client
    {
        private readonly AuthenticationDetails _auth;

        public Client(AuthenticationDetails auth, string clientID)
        {
            _auth = auth;
            ClientID = clientID;
        }

        public string ClientID { get; set; }

        /// <summary>
        /// The client's sent campaigns, most recent first.
        /// </summary>
        public IEnumerable<CampaignDetail> Campaigns()
        {
            return CreatesendStore.Run(_auth, account =>
            {
                account.CheckClient(ClientID);
                List<CampaignData> campaigns = account.Campaigns.Values.Where(c => c.ClientId == ClientID).ToList();
                campaigns.ForEach(account.SendIfDue);
                return campaigns
                    .Where(c => c.IsSent)
                    .OrderByDescending(c => c.SentDate)
                    .Select(c => new CampaignDetail { CampaignID = c.Id, Name = c.Name, Subject = c.Subject, SentDate = c.SentDate.Value, TotalRecipients = c.Recipients.Count })
                    .ToArray();
            });
        }

        /// <summary>
        /// The client's campaigns that are neither scheduled nor sent, newest first.
        /// </summary>
        public IEnumerable<DraftDetail> Drafts()
        {
            return CreatesendStore.Run(_auth, account =>
            {
                account.CheckClient(ClientID);
                return account.Campaigns.Values
                    .Where(c => c.ClientId == ClientID && c.IsDraft)
                    .OrderByDescending(c => c.Created)
                    .Select(c => new DraftDetail { CampaignID = c.Id, Name = c.Name, Subject = c.Subject, DateCreated = c.Created })
                    .ToArray();
            });
        }
    }
}
