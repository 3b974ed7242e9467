/*
 * Holds string constants that name the site's page types across matrix, category, search, lead
 * form, product, article, forum, vendor, exhibition, review, error and account pages. Being const,
 * each value is compiled into the code that uses it, so a change here reaches other assemblies
 * only after they are rebuilt. All values are distinct, and new ones need to stay distinct so that
 * no two names resolve to the same page.
 */
namespace MelraDex.Core
{
    public static class WellKnownPageNames
    {
        public const string VerticalMatrixPage = "VerticalMatrix";

        public const string SearchCategoryPage = "SearchCategory";
        public const string SearchResultMatrixPage = "SearchResultMatrix";

        public const string BrowseCategoryPage = "BrowseCategory";
        public const string HorizontalMatrixPage = "HorizontalMatrix";

        public const string VendorMatrixPage = "VendorMatrix";
        
        /// <summary>
        /// The constant is named LeadPage, but its value is LeadForm.
        /// </summary>
        public const string LeadPage = "LeadForm";
        public const string ProductDetailPage = "ProductDetail";
        public const string ArticleListPage = "ArticleList";
        public const string ArticleDetailPage = "ArticleDetail";
        public const string ArticleCommentPage = "ArticleComment";
        public const string ArticleCommentListPage = "ArticleCommentList";

        public const string CategoryMatrixPage = "CategoryMatrix";
        /// <summary>
        /// SearchResults, SearchResultMatrix and TagSearchResult differ only slightly, so match the
        /// exact value when using one.
        /// </summary>
        public const string SearchResultsPage = "SearchResults";

        public const string ExternalLinkPage = "ExternalLink";

        public const string LeadFormThankYouPage = "LeadFormThankYou";
        public const string LeadFormSecondaryThankYouPage = "LeadFormSecondaryThankYou";

        public const string ProductDirectoryBranchPage = "ProductDirectoryBranch";

        public const string TagSearchResultPage = "TagSearchResult";

        public const string UserProfilePage = "UserProfile";
        public const string ForumTopicPage = "ForumTopic";
        public const string ForumMostRecentPostsPage = "ForumMostRecentPosts";
        public const string ForumThreadPage = "ForumThread";

        public const string ForumThreadPostListPage = "ForumThreadPostList";
        public const string ForumThreadPostPage = "ForumThreadPost";
        public const string ForumThreadPostDetailPage = "ForumThreadPostDetail";

        public const string ForumUserProfilePage = "ForumUserProfile";

        public const string VendorDetailPage = "VendorDetail";

        public const string PasswordResetPage = "PasswordReset";

        /// <summary>
        /// Homepage has the value Home, not a value matching its name.
        /// </summary>
        public const string Homepage = "Home";

        public const string UnhandledErrorPage = "UnhandledError";
        public const string PageNotFoundErrorPage = "PageNotFoundError";

        public const string ServiceDetailPage = "ServiceDetail";

        public const string FeedbackPage = "Feedback";

        public const string LoginRegisterPage = "LoginRegister";

        /// <summary>
        /// AuthorProfile, ProductsUnavailable and ReviewVerification lack the Page suffix that most
        /// names carry; each value equals its name.
        /// </summary>
        public const string AuthorProfile = "AuthorProfile";

        public const string ExhibitionPage = "Exhibition";
        public const string ExhibitionCategoryPage = "ExhibitionCategory";

        public const string ExhibitionVendorPage = "ExhibitionVendor";

        public const string ContentBehindLeadPage = "ContentBehindLead";

        /// <summary>
        /// CampaignPage is the only constant whose value keeps the Page suffix.
        /// </summary>
        public const string CampaignPage = "CampaignPage";

        public const string ForbiddenAccessPage = "ForbiddenAccess";

        /// <summary>
        /// ProductsUnavailable has a plural Products, while the related ProductDisabledPage uses
        /// the singular.
        /// </summary>
        public const string ProductsUnavailable = "ProductsUnavailable";

        public const string ArticlesUnavailablePage = "ArticlesUnavailable";

        public const string SubscriptionPreferencesPage = "SubscriptionPreferences";

        public const string ReviewTypeListPage = "ReviewTypeList";

        public const string ReviewFormPage = "ReviewForm";

        public const string ReviewFormThankYouPage = "ReviewFormThankYou";

        public const string ReviewVerification = "ReviewVerification";


        public const string ProductDisabledPage = "ProductDisabled";
    }
}
