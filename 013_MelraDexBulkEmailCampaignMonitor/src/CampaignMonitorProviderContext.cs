using System.Collections.Specialized;

namespace MelraDex.BulkEmail.CampaignMonitor.Implementation
{
    /// <summary>
    /// Campaign Monitor provider context.
    /// </summary>
    public class CampaignMonitorProviderContext
    {
        /// <summary>
        /// Client ID for the default list.
        /// </summary>
        public string ClientId
        {
            get
            {
                return _clientId;
            }
        }

        /// <summary>
        /// Confirm email address, upon which all emails will be routed through.
        /// </summary>
        public string ConfirmEmail
        {
            get
            {
                return _confirmEmail;
            }
        }

        /// <summary>
        /// ID of the default list for monitor campaign (to allow individual user subscribe/unsubscribe).
        /// </summary>
        public string DefaultListId
        {
            get
            {
                return _defaultListId;
            }
        }

        /// <summary>
        /// List custom field name of campaign account, must not contains empty space neither numeric character as prefix.
        /// </summary>
        public string CustomFieldNameOfCampaigns
        {
            get { return _customFieldNameOfCampaigns; }
        }

        /// <summary>
        /// List custom field name of public user id, must not contains empty space neither numeric character as prefix.
        /// </summary>
        public string CustomFieldNameOfPublicUserId
        {
            get { return _customFieldNameOfPublicUserId; }
        }

        /// <summary>
        /// List custom field name of Hash-Based Message Authentication Code, must not contains empty space neither numeric character as prefix.
        /// </summary>
        public string CustomFieldNameOfHMACKey
        {
            get { return _customFieldNameOfHMACKey; }
        }

        private string _clientId;
        private string _confirmEmail;
        private string _defaultListId;
        /// <summary>
        /// These custom field names are fixed defaults that the parameters cannot change. They must
        /// match the field keys on the list.
        /// </summary>
        private string _customFieldNameOfCampaigns = "campaigns";
        private string _customFieldNameOfPublicUserId = "userid";
        private string _customFieldNameOfHMACKey = "spkey";

        /// <summary>
        /// Default constructor.
        /// </summary>
        public CampaignMonitorProviderContext(NameValueCollection parameters)
        {
            // Only the three known keys are read and any others are ignored. A key that is not
            // given leaves its property null.
            foreach (string key in parameters.Keys)
            {
                switch(key)
                {
                    case "CampaignMonitorClientId":
                        _clientId = parameters[key];
                        break;
                    case "CampaignMonitorConfirmEmail":
                        _confirmEmail = parameters[key];
                        break;
                    case "CampaignMonitorDefaultList":
                        _defaultListId = parameters[key];
                        break;
                }
            }
        }
    }
}
