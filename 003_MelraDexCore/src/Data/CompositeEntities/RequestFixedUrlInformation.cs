/*
 * Records requests for one fixed URL on a site: the URL, the user agents seen, a count and a
 * timestamp. The constructor seeds the agent list with one agent.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class RequestFixedUrlInformation
    {
        public string FixedUrl { get; set; }
        /// <summary>
        /// The constructor does not set this, so it starts at zero until a caller assigns it.
        /// </summary>
        public int Count { get; set; }
        public List<string> UserAgents { get; set; }
        public int SiteId { get; set; }
        public System.DateTime TimeStamp { get; set; }

        public RequestFixedUrlInformation(string fixedUrl, string userAgent, int siteId, System.DateTime timeStamp)
        {
            FixedUrl = fixedUrl;
            UserAgents = new List<string> { userAgent };
            SiteId = siteId;
            TimeStamp = timeStamp;
        }
    }
}
