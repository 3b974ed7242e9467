namespace MelraDex.Core.Web.UI
{
    /// <summary>
    /// Current known page names.
    /// </summary>
    public static class WellKnownPageNames
    {
        /// <summary>
        /// MelraDex.Web.UI.Pages.VerticalMatrix
        /// </summary>
        public const string VerticalMatrixPage = "VerticalMatrix";

        /// <summary>
        /// MelraDex.Web.UI.Pages.SearchCategory
        /// </summary>
        public const string SearchCategoryPage = "SearchCategory";

        /// <summary>
        /// MelraDex.Web.UI.Pages.SearchResultMatrix
        /// </summary>
        public const string SearchResultMatrixPage = "SearchResultMatrix";

        /// <summary>
        /// MelraDex.Web.UI.Pages.BrowseCategory
        /// </summary>
        public const string BrowseCategoryPage = "BrowseCategory";

        /// <summary>
        /// MelraDex.Web.UI.Pages.HorizontalMatrix
        /// </summary>
        public const string HorizontalMatrixPage = "HorizontalMatrix";

        /// <summary>
        /// MelraDex.Web.UI.Pages.VendorMatrix
        /// </summary>
        public const string VendorMatrixPage = "VendorMatrix";

        /// <summary>
        /// MelraDex.Web.UI.Pages.LeadForm
        /// </summary>
        public const string LeadPage = "LeadForm";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ProductDetail
        /// </summary>
        public const string ProductDetailPage = "ProductDetail";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ArticleList
        /// </summary>
        public const string ArticleListPage = "ArticleList";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ArticleDetail
        /// </summary>
        public const string ArticleDetailPage = "ArticleDetail";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ArticleComment
        /// </summary>
        public const string ArticleCommentPage = "ArticleComment";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ArticleCommentList
        /// </summary>
        public const string ArticleCommentListPage = "ArticleCommentList";

        /// <summary>
        /// MelraDex.Web.UI.Pages.CategoryMatrix
        /// </summary>
        public const string CategoryMatrixPage = "CategoryMatrix";

        /// <summary>
        /// MelraDex.Web.UI.Pages.SearchResults
        /// </summary>
        public const string SearchResultsPage = "SearchResults";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ExternalLink
        /// </summary>
        public const string ExternalLinkPage = "ExternalLink";

        /// <summary>
        /// MelraDex.Web.UI.Pages.LeadFormThankYou
        /// </summary>
        public const string LeadFormThankYouPage = "LeadFormThankYou";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ProductDirectoryBranch
        /// </summary>
        public const string ProductDirectoryBranchPage = "ProductDirectoryBranch";

        /// <summary>
        /// MelraDex.Web.UI.Pages.TagSearchResult
        /// </summary>
        public const string TagSearchResultPage = "TagSearchResult";

        /// <summary>
        /// MelraDex.Web.UI.Pages.UserProfile
        /// </summary>
        public const string UserProfilePage = "UserProfile";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ForumTopic
        /// </summary>
        public const string ForumTopicPage = "ForumTopic";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ForumThread
        /// </summary>
        public const string ForumThreadPage = "ForumThread";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ForumThreadPostList
        /// </summary>
        public const string ForumThreadPostListPage = "ForumThreadPostList";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ForumThreadPost
        /// </summary>
        public const string ForumThreadPostPage = "ForumThreadPost";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ForumThreadPostDetail
        /// </summary>
        public const string ForumThreadPostDetailPage = "ForumThreadPostDetail";

        /// <summary>
        /// MelraDex.Web.UI.Pages.VendorDetail
        /// </summary>
        public const string VendorDetailPage = "VendorDetail";

        /// <summary>
        /// MelraDex.Web.UI.Pages.PasswordReset
        /// </summary>
        public const string PasswordResetPage = "PasswordReset";

        /// <summary>
        /// MelraDex.Web.UI.Pages.Home
        /// </summary>
        public const string Homepage = "Home";

        /// <summary>
        /// MelraDex.Web.UI.Pages.UnhandledError
        /// </summary>
        public const string UnhandledErrorPage = "UnhandledError";

        /// <summary>
        /// MelraDex.Web.UI.Pages.PageNotFoundError
        /// </summary>
        public const string PageNotFoundErrorPage = "PageNotFoundError";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ServiceDetail
        /// </summary>
        public const string ServiceDetailPage = "ServiceDetail";

        /// <summary>
        /// MelraDex.Web.UI.Pages.Feedback
        /// </summary>
        public const string FeedbackPage = "Feedback";

        /// <summary>
        /// MelraDex.Web.UI.Pages.LoginRegister
        /// </summary>
        public const string LoginRegisterPage = "LoginRegister";

        /// <summary>
        /// MelraDex.Web.UI.Pages.AuthorProfile
        /// </summary>
        public const string AuthorProfile = "AuthorProfile";

        /// <summary>
        /// MelraDex.Web.UI.Pages.Exhibition
        /// </summary>
        public const string ExhibitionPage = "Exhibition";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ExhibitionCategory
        /// </summary>
        public const string ExhibitionCategoryPage = "ExhibitionCategory";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ExhibitionVendor
        /// </summary>
        public const string ExhibitionVendorPage = "ExhibitionVendor";

        /// <summary>
        /// MelraDex.Web.UI.Pages.ContentBehindLead
        /// </summary>
        public const string ContentBehindLeadPage = "ContentBehindLead";

        /// <summary>
        /// MelraDex.Web.UI.Pages.CampaignPage
        /// </summary>
        public const string Campaign = "Campaign";
        
        /// <summary>
        /// MelraDex.Web.UI.Pages.PasswordProtectedPage.aspx
        /// </summary>
        public const string PasswordProtectedPage = "PasswordProtected";

        /// <summary>
        /// MelraDex.Core.Web.UI.Pages.ProductDisabled
        /// </summary>
        public const string ProductDisabledPage = "ProductDisabled";
    }
}
