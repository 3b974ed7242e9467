/*
 * Setting names for fixed URL pages. Regions group them into lead form gating, login gating,
 * redirect and a popup timeout. Each value equals its constant name.
 */
namespace MelraDex.Core.Services
{
    public static class FixedUrlSettingKey
    {
        #region VAA-3369 - Fixed URL Content Page Behind Lead Form

        public const string BehindLead = "BehindLead";

        /// <summary>
        /// By their names, the BehindLead-prefixed keys after the flag hold product, category and
        /// lead type ids.
        /// </summary>
        public const string BehindLeadProductId = "BehindLeadProductId";

        public const string BehindLeadCategoryId = "BehindLeadCategoryId";

        public const string BehindLeadLeadTypeId = "BehindLeadLeadTypeId";

        #endregion

        #region VAA-3384 - Fixed URL Content Page Behind Login - Visitors Must Register Before Accessing the Content

        public const string BehindLogin = "BehindLogin";

        /// <summary>
        /// Password is a bare key name, not prefixed like the BehindLead keys.
        /// </summary>
        public const string Password = "Password";

        #endregion

        #region VAA-3388 - Fixed URL Content Page Behind Login - Visitors Not Required to Register Before Accessing the Content (Content is Password Protected)

        public const string RegisterNotRequiredToLeadSubmit = "RegisterNotRequiredToLeadSubmit";

        #endregion

        #region VAA-3370 - Fixed URL Content Page Redirect URL

        /// <summary>
        /// The redirect keys are a flag and the URL it uses.
        /// </summary>
        public const string RedirectEnabled = "RedirectEnabled";
        public const string RedirectUrl = "RedirectUrl";

        #endregion
        #region VAA-4530 Login pop up load timeout
        /// <summary>
        /// The only key in its region.
        /// </summary>
        public const string LoginPopupLoadTimeout = "LoginPopupLoadTimeout";
        #endregion
    }
}
