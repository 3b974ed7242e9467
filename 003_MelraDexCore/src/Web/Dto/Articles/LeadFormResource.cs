/*
 * Resource subtype configuring a lead form placed in an article: the category, content and lead
 * type it collects for, registration and confirmation behaviour, where to send the user afterward,
 * an optional overlay form with its timing, scroll and button settings, and a download link. The
 * constructor fixes the resource type, and each setting is persistable with a matching constant in
 * AttributeNames.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class LeadFormResource : Resource
    {
        internal new struct AttributeNames
        {
            internal const string CategoryId = "CategoryId";

            internal const string ContentIds = "ContentIds";

            internal const string LeadTypeId = "LeadTypeId";

            internal const string EnableClientSidePaging = "EnableClientSidePaging";

            internal const string IsRegistrationRequired = "IsRegistrationRequired";

            internal const string RedirectUrl = "RedirectUrl";

            internal const string SendConfirmationEmail = "SendConfirmationEmail";

            internal const string EnableOverlayForm = "EnableOverlayForm";

            internal const string OverlayFormTimeDelay = "OverlayFormTimeDelay";

            internal const string OverlayFormScrollHeight = "OverlayFormScrollHeight";

            internal const string EnableOverlayPopupButton = "EnableOverlayPopupButton";

            internal const string OverlayPopupButtonText = "OverlayPopupButtonText";

            internal const string DownloadContentUrl = "DownloadContentUrl";

            internal const string DownloadContentLinkText = "DownloadContentLinkText";
        }

        public LeadFormResource()
        {
            ResourceType = ResourceType.LeadForm;
        }

        /// <summary>
        /// CategoryId and LeadTypeId are ints, so an unset value reads as 0, whereas ContentIds is
        /// a string kept as given.
        /// </summary>
        [PersistableProperty]
        public int CategoryId { get; set; }

        [PersistableProperty]
        public string ContentIds { get; set; }

        [PersistableProperty]
        public int LeadTypeId { get; set; }

        [PersistableProperty]
        public bool EnableClientSidePaging { get; set; }

        [PersistableProperty]
        public bool IsRegistrationRequired { get; set; }

        [PersistableProperty]
        public string RedirectUrl { get; set; }

        [PersistableProperty]
        public bool SendConfirmationEmail { get; set; }

        [PersistableProperty]
        public bool EnableOverlayForm { get; set; }

        /// <summary>
        /// OverlayFormTimeDelay and OverlayFormScrollHeight read as 0 when not set; this class does
        /// not fix their units or range.
        /// </summary>
        [PersistableProperty]
        public int OverlayFormTimeDelay { get; set; }

        [PersistableProperty]
        public int OverlayFormScrollHeight { get; set; }

        [PersistableProperty]
        public bool EnableOverlayPopupButton { get; set; }

        [PersistableProperty]
        public string OverlayPopupButtonText { get; set; }

        /// <summary>
        /// DownloadContentUrl and DownloadContentLinkText are separate strings, so either can be
        /// set without the other.
        /// </summary>
        [PersistableProperty]
        public string DownloadContentUrl { get; set; }

        [PersistableProperty]
        public string DownloadContentLinkText { get; set; }
    }
}
