/*
 * Describes one recipient by email and name, together with the ids of the campaigns linked to it.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CampaignRecipientInformation
    {
        /// <summary>
        /// A read-only list that starts empty and that callers append to.
        /// </summary>
        private List<int> _campaignIds = new List<int>();

        public string Email { get; set; }
        public string Name { get; set; }
        public List<int> CampaignIds
        {
            get { return _campaignIds; }
        }

    }
}
