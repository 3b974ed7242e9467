using System.Linq;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Templating
{
    /// <summary>
    /// Lead detail
    /// </summary>
    public class LeadDetail
    {

        #region Properties

        /// <summary>
        /// Each LeadDetail creates its own service instances.
        /// </summary>
        private EmailService _emailService = ServiceFactory.CreateService<EmailService>();
        private UserService _userService = ServiceFactory.CreateService<UserService>();

        private LeadEntityInformationCollection _leadEntities = new LeadEntityInformationCollection();
        private PublicUser _leadUser;
        private PublicUserProfile _leadUserProfile;
        private SiteDetail _siteDetail; 
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LeadDetail"/> class with Lead Entities and Site id.
        /// </summary>
        /// <param name="leads">A Leads for collects the Entities which are deployer with this lead.</param>
        /// <param name="siteId">A site id.</param>
        public LeadDetail(LeadCollection leads, int siteId)
        {
            // Collects the Lead Entities
            foreach (Lead lead in leads)
            {
                LeadEntityInformation info = new LeadEntityInformation();
                info.Lead = lead;

                this._leadEntities.Add(info);
            }

            // Collects the Lead User.
            LoadLeadUser();

            this._siteDetail = new SiteDetail(siteId);
        } 
        #endregion

        #region Private Methods
        /// <summary>
        /// Gets the user which is deployed in the order.
        /// </summary>
        private void LoadLeadUser()
        {
            // Only the first lead decides the user; users on later leads are ignored.
            LeadEntityInformation info = DeployedLeads.FirstOrDefault();
            if (info != null)
            {
                // A lead without a user id leaves the user null, and the User getter then retries
                // the load on every access.
                if (info.Lead.UserId.HasValue)
                {
                    this._leadUser = _userService.GetPublicUser(info.Lead.UserId.Value);
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="SiteDetail"/> of <see cref="LeadDetail"/>
        /// </summary>
        public SiteDetail SiteDetail
        {
            get { return this._siteDetail;}
        }

        /// <summary>
        /// Gets the site copy right message.
        /// </summary>
        /// <remarks>
        /// Sample Message This content is copyright "Sample Site". All right reserved."
        /// </remarks>
        public string SiteCopyrightMessage
        {
            get
            {
                return this._emailService.GetCopyrightMessage(this.SiteDetail.Site);
            }
        }

        /// <summary>
        /// Gets the site signature.
        /// </summary>
        /// <remarks>
        /// Sample Signature The Site Team
        /// </remarks>
        public string SiteSignature
        {
            get
            {
                // For a site named "Sample" this gives "The Sample Team".
                return "The " + this.SiteDetail.Site.Name + " Team";
            }
        }

        /// <summary>
        /// Gets the email logo url address.
        /// </summary>
        public string EmailLogoUrl
        {
            get
            {
                string siteLogoUrl = string.Empty;

                // Without a navigation URL the email service is not called and an empty string is
                // returned.
                if (!string.IsNullOrEmpty(this.SiteDetail.NavigationUrl))
                {
                    siteLogoUrl = this._emailService.GetEmailLogoUrl(this.SiteDetail.Site, this.SiteDetail.NavigationUrl);
                }

                return siteLogoUrl;
            }
        }
        #endregion

        /// <summary>
        /// Gets the entities which are deployed in this lead.
        /// </summary>
        public LeadEntityInformationCollection DeployedLeads
        {
            get { return this._leadEntities; }
        }

        /// <summary>
        /// Gets the lead <see cref="PublicUser"/>
        /// </summary>
        public PublicUser User
        {
            get 
            {
                if (this._leadUser == null)
                {
                    this.LoadLeadUser();
                }
                return this._leadUser; 
            }
        }

        /// <summary>
        /// Gets the lead public user profile.
        /// </summary>
        public PublicUserProfile UserProfile
        {
            get
            {
                // Fetched once and cached. A null result is not cached, so the lookup repeats on
                // each access.
                if (this._leadUserProfile == null && this.User != null)
                {
                    this._leadUserProfile = this._userService.GetPublicUserProfileByUserId(this.User.Id);
                }

                return this._leadUserProfile;
            }
        }
    } // class
} // ns
