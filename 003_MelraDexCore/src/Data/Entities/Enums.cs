/*
 * Declares the named integer sets for the entities namespace: admin subsystems and operations,
 * authors, blocking, campaigns, categories, content and contact types, form fields, site
 * parameters and list, sort and display options. A member with no explicit value takes the
 * previous member's value plus one, or 0 if it comes first. Inserting or reordering such members
 * therefore renumbers every later member up to the next explicit value, and anything that keeps
 * the numbers would then read a different member. Several members carry EnumDisplayName attributes
 * whose text differs from the member name. Only BlockedCategory and
 * CategorySearchGroupDisplayOption are marked [Flags].
 */
using System;
using System.Web.Security;
using MelraDex.Core.Web.UI.DisplayAttributes;
 
namespace MelraDex.Core.Data.Entities
{
    public enum ActionType
    {
        None = 0,
        Lead = 1,
        /// <summary>
        /// Displays as "Clickthrough", so the display text and the member name ClickThrough differ
        /// only in letter case.
        /// </summary>
        [EnumDisplayName(DisplayName = "Clickthrough")]
        ClickThrough = 2,
    }

    /// <summary>
    /// Numbered implicitly from None = 0 to Rapid = 24, so only appending a subsystem at the end
    /// leaves the existing numbers unchanged.
    /// </summary>
    public enum AdminSubsystem
    {
        None,
        User,
        Vendor,
        Tag,
        Product,
        Category,
        Lead,
        Forum,
        FixedUrl,
        Media,
        Exhibition,
        Specification,
        Article,
        Content,
        Module,
        Page,
        Site,
        Advertisement,
        Report,
        Application,
        BulkEmail,
        Spider,
        VanityUrl,
        Search,
        Rapid,
    }

    /// <summary>
    /// All is an ordinary value, 7, not a combination of the other operations, since the enum has
    /// no [Flags]; EditTemplate and ResendMessage follow it as 8 and 9.
    /// </summary>
    public enum AdminOperation
    {
        None,
        View,
        Add,
        Edit,
        Delete,
        Upload,
        Deploy,
        All,
        EditTemplate,
        ResendMessage
    }

    public enum ApplicationType
    {
        None,
        Admin,
        Public
    }

    /// <summary>
    /// Starts at 1, so default(ArticleMultimediaGalleryType), which is 0, matches no named member.
    /// </summary>
    public enum ArticleMultimediaGalleryType
    {
        ProductMultimediaGallery = 1,
        ReviewImageGallery = 2
    }

    /// <summary>
    /// None has no EnumDisplayName, while every other member has one; display text can differ from
    /// the name, as with AuthorSpeakerTitle shown as "Speaker Title".
    /// </summary>
    public enum AuthorDataItem
    {
        None,
        [EnumDisplayName(DisplayName = "Author Name")]
        AuthorName,
        [EnumDisplayName(DisplayName = "Position")]
        Position,
        [EnumDisplayName(DisplayName = "Department")]
        Department,
        [EnumDisplayName(DisplayName = "Organization")]
        Organization,
        [EnumDisplayName(DisplayName = "Image")]
        Image,
        [EnumDisplayName(DisplayName = "About Author")]
        AboutAuthor,
        [EnumDisplayName(DisplayName = "Author Description")]
        AuthorDescription,
        [EnumDisplayName(DisplayName = "Author Degree")]
        AuthorDegree,
        [EnumDisplayName(DisplayName = "Speaker Title")]
        AuthorSpeakerTitle,
        [EnumDisplayName(DisplayName = "Author Type")]
        AuthorType,
    }

    /// <summary>
    /// None is 1, not 0, so default(AuthorType) is an unnamed 0, and a test against AuthorType.None
    /// does not match an unset value.
    /// </summary>
    public enum AuthorType
    {
        None = 1,
        Author = 2,
        Speaker = 3,
        Reviewer = 4
    }

    /// <summary>
    /// Each nonzero member is a distinct power of two, so values combine by bitwise OR; for example
    /// UserAgent | IPAddress is 9, and 9 &amp; Threshold is 0.
    /// </summary>
    [Flags]
    public enum BlockedCategory
    {
        /// <summary>
        /// Unknown is 0, so HasFlag(BlockedCategory.Unknown) is true for every value; only an
        /// equality test tells whether a value is Unknown.
        /// </summary>
        Unknown = 0,
        UserAgent = 1,
        ThreatStatProvider = 2,
        Threshold = 4,
        IPAddress = 8
    }

    public enum BlockedStatus
    {
        None,
        Dissallowed,
        Allowed
    }

    public enum CampaignArchiveListSortBy
    {
        None,
        DateDeployed,
        CampaignName
    }

    public enum CampaignArchiveListSortOrder
    {
        None,
        Ascending,
        Descending
    }

    public enum CampaignLogEvent
    {
        None,
        Created,
        Updated,
        StatusChanged,
        Notified,
        TestEmailSuccess,
        TestEmailFailed,
        UserSynchronization,
        DeploymentSuccess,
        DeploymentFailed,
        ProviderUpdateSuccess,
        ProviderUpdateFailed,
        Locked,
        ScheduleDatePassed,
        SubscriberCountDiffers,
        CampaignDeleted,
        CampaignRestored
    }

    /// <summary>
    /// Numbered implicitly, so Ready is 8, one past HardBounced = 7; adding a member before Ready
    /// would change its number.
    /// </summary>
    public enum CampaignRecipientStatus
    {
        None,
        SoftBounced,
        Opened,
        Clicked,
        Unsubscribed,
        Received,
        Sent,
        HardBounced,
        // Set on recipients when a segment's recipient list is built, before any send.
        Ready
    }

    /// <summary>
    /// Runs implicitly from None = 0 to Archived = 10.
    /// </summary>
    public enum CampaignStatus
    {
        None,
        Created,
        MaterialsReceived,
        UpForReview,
        Approved,
        PublishAndDeploy,
        Scheduled,
        Deployed,
        Suspended,
        Canceled,
        Archived,
    }

    public enum CategoryBranchType
    {
        None,
        TrunkToBranch,
        BranchToBranch,
        BranchToCategoryLeaf,
        BranchToArticleLeaf,
        BranchToUrlLeaf
    }

    public enum CategoryDescriptionDisplaySetting
    {
        [EnumDisplayName(DisplayName = "Image")]
        Image = 1,
        [EnumDisplayName(DisplayName = "Description")]
        Description = 2
    }

    /// <summary>
    /// Values are 0, 1, 2 and 4, and no member has 3; the enum is not marked [Flags], so Trunk |
    /// Branch gives an unnamed 3 rather than a named combination.
    /// </summary>
    public enum CategoryType
    {
        None = 0,
        Trunk = 1,
        Branch = 2,
        Leaf = 4
    }

    public enum ContentPageViewSummaryType
    {
        None,
        Weekly,
        Monthly,
        AllTime
    }

    /// <summary>
    /// Each member's value is its position after None = 0: Category is 1, VendorSettingsTemplate is
    /// 34 and AllESContent is 40. Only appending a member leaves the existing values unchanged.
    /// </summary>
    public enum ContentType
    {
        None,
        Category,
        Product,
        ProductSpecifications,
        Article,
        Site,
        Vendor,
        Page,
        Lead,
        User,
        File,
        Tag,
        Exhibition,
        ExhibitionCategory,
        ExhibitionVendor,
        ExhibitionVendorSpecial,
        ArticleType,
        CampaignType,
        Campaign,
        Author,
        Forum,
        Model,
        Specification,
        ProductVendorPrice,
        ProductUrl,
        Contact,
        SpecificationType,
        ActionUrl,
        ForumTopic,
        ForumThread,
        VanityUrl,
        SearchGroup,
        SearchOption,
        ProductCompressionGroup,
        VendorSettingsTemplate,
        VendorSettingsTemplateCurrency,
        FixedGuidedBrowse,
        ReviewType,
        GuidedBrowse,
        ContentLeadAction,
        AllESContent
    }

    /// <summary>
    /// Price is fixed at 3, so values 1 and 2 have no member.
    /// </summary>
    public enum CompletenessFactor
    {
        None,
        Price = 3,
    }
    /// <summary>
    /// Type of contact.
    /// </summary>
    public enum ContactEntityType
    {
        None,
        User,
        Vendor
    }

    /// <summary>
    /// Indicator for the type of contact being used.
    /// </summary>
    public enum ContactType
    {
        None,
        BusinessAddress,
        HomeAddress,
        ShippingAddress,
        HomePhone,
        BusinessPhone,
        MobilePhone,
        Pager,
        ShippingAddressPhone,
        BillingAddressPhone,
        BillingAddress,
        BusinessWebsite,
        PersonalWebsite,
        BusinessEmail,
        GeneralContact,
        SalesContact,
        /// <summary>
        /// SalesContact is 15 by counting, and this jump to 18 leaves 16 and 17 unnamed;
        /// TwitterAddress through YouTube follow as 19 to 22.
        /// </summary>
        FacebookAddress = 18,
        TwitterAddress,
        LinkedIn,
        GooglePlus,
        YouTube
    }

    public enum CustomPropertyDataType
    {
        Date = 1,
        Number = 2,
        Text = 3,
        Rating = 4
    }

    public enum DailyTriggerPerformTask
    {
        None,
        Everyday,
        Weekdays
    }

    /// <summary>
    /// False is 0 and True is 1, so default(DisplayStatus) is False, not Inherit; Inherit = 2 has
    /// to be set.
    /// </summary>
    public enum DisplayStatus
    {
        False = 0,
        True = 1,
        Inherit = 2
    }

    public enum EmailProvider
    {
        None,
        MailChimp,
        CampaignMonitor
    }

    public enum EmailTemplateType
    {
        None,
        Html,
        Text
    }

    /// <summary>
    /// Type of message conveyed.
    /// </summary>
    public enum ExceptionLevel
    {
        None,
        Info,
        Warning,
        Error
    }

    public enum FeaturedLevel
    {
        None,
        Level1,
        Level2,
        Level3,
    }

    /// <summary>
    /// Type of XHTML control used for collection input.
    /// </summary>
    public enum FieldType
    {
        /// <summary>
        /// All = -1 sits below None = 0, and DropDownList = 1 starts the implicit run that ends
        /// with ContentPicker = 18.
        /// </summary>
        All = -1,
        None = 0,
        DropDownList = 1,
        TextBox ,
        CheckBoxList,
        Html,
        TextArea,
        RadioButtonList,
        Label,
        Button,
        Description,
        Panel,
        Break,
        DatePicker,
        Page,
        Placeholder,
        CheckBox,
        FileUpload,
        Rating,
        ContentPicker
    }

    public enum ForumThreadDisplaySetting
    {
        None,
        Title,
        Author,
        TotalPosts,
        LatestPostDate
    }

    public enum ForumThreadSortingProperty
    {
        None,
        Title,
        Author,
        TotalPosts,
        LatestPostDate
    }

    public enum ListType
    {
        None,
        SearchOptionList,
        MatrixTitleList = 2,
        /// <summary>
        /// AlphabeticalIndex is fixed at 3. GuidedBrowseStartingMethod uses different numbers for
        /// the same names.
        /// </summary>
        AlphabeticalIndex = 3
    }

    public enum MasterDataSyncContentType
    {
        None,
        ContentLocation,
        SearchGroup,
        SearchOption,
        VendorCurrencyLocation,
        VendorSettingTemplate,
        Region,
        Currency
    }

    /// <summary>
    /// Starts at 1, so an unset MenuActionType matches no member.
    /// </summary>
    public enum MenuActionType
    {
        [EnumDisplayName(DisplayName = "Sign Out")]
        SignOut = 1,
        [EnumDisplayName(DisplayName = "Sign In")]
        SignIn = 2,
        [EnumDisplayName(DisplayName = "Register")]
        Register = 3,
        /// <summary>
        /// Displays as "My Account", while the member name is Profile, so a lookup or parse by name
        /// needs "Profile".
        /// </summary>
        [EnumDisplayName(DisplayName = "My Account")]
        Profile = 4
    }

    /// <summary>
    /// Custom comes first and so is 0, which makes it the value of an unset MessageType.
    /// </summary>
    public enum MessageType
    {
        Custom,
        VersionUpgrade,
        ScheduledMaintenance,
        PasswordExpiration
    }

    public enum MetaReferrerPolicyType
    {
        NoPolicy,
        NoneWhenDowngrade,
        Origin,
        OriginWhenCrossOrigin,
        UnSafeURL
    }

    public enum ModuleDependencyType
    {
        None,
        Empty,
        NotEmpty
    }

    public enum NavigationLevel
    {
        None,
        Primary,
        Secondary
    }

    /// <summary>
    /// Mixes implicit and explicit numbering, so each explicit value starts a new run that counts
    /// up by one. The runs are not in numeric order: MatrixDisplayVendorSpecs = 61 comes before
    /// AuthorDisplaySettings = 54, which counts up to Synopsis = 60. Unused values include 67, 70
    /// to 72, 77 to 79, 93, 96 to 98, 100, 108, 149 to 151 and 176. C# accepts duplicate enum
    /// values without error, so a new member's value has to be checked against every run.
    /// </summary>
    public enum ParameterType
    {
        None,
        ArticleCommentsEnabled,
        ArticleRatingEnabled,
        RegistrationRequiredToComment,
        RegistrationRequiredToRate,
        ArticleSectionParameter,
        ArticleParameter,
        ArticleCommentsAndRatingPerSection,
        ArticleCommentsInline,
        MatrixShowCheckBox,
        MatrixShowImage,
        MatrixShowManufacturer,
        MatrixShowDistributor,
        MatrixShowSpecification,
        MatrixShowPrice,
        MatrixShowLinkToItemDetails,
        MatrixShowContentAssociations,
        MatrixShowLinkToVendorProductPage,
        ArticleThumbnailImageDisplay,
        ArticleThumbnailImageFixed,
        ArticleThumbnailImageWidth,
        ArticleThumbnailImageHeight,
        MatrixShowRequestInfoForAllButton,
        CategoryMatrixTypeToDisplay,
        MatrixSpecificationLength,
        PrimaryLeadFormButtonText,
        MatrixCheckBoxAlignment,
        MatrixRequestAllInfoButtonText,
        RegistrationRequiredToReadForumPost,
        RegistrationRequiredToWriteForumPost,
        PageTitlePrefix,
        PageTitleSuffix,
        WebAnalyticsSupportOn,
        SiteWebAnalyticsCode,
        MetaDescriptionPrefix,
        MetaDescriptionSuffix,
        ArticleAddCommentInline,
        DisplayAssociatedVendors,
        ArticleLinkInProductDirectoryEnable,
        ArticleLinkInProductDirectory,
        SelectedInfoButtonText,
        BlankSpecificationText,
        SiteUrlStartWithWww,
        PageWebAnalyticsCode,
        VendorProductPageInNewWindow,
        NoOfRowsPerMatrixPage,
        ShowLinkToVendorProfilePage,
        ShowRequestInfoButton,
        RequestInfoVendorsLabelOnLeadForm,
        DisplayRequestInfoVendorsOnLeadForm,
        SiteRegistrationForm,
        ApplicationLeadForm,
        PlaceSiteWebAnalyticsCodeAtBottom,
        PlacePageWebAnalyticsCodeAtBottom,
        MatrixDisplayVendorSpecs = 61,
        AuthorDisplaySettings = 54,
        ArticleShortTitleEnabled,
        ArticleToolEnabled,
        BrightcovePublisherId,
        PresetSectionClasses,
        DisplayDatePublished,
        /// <summary>
        /// Synopsis lands on 60, one below MatrixDisplayVendorSpecs; a member added after it
        /// without a value would become 61 and share that number.
        /// </summary>
        Synopsis,
        ProductMultimediaList = 62,
        ArticleTypeDefaultArticleId,
        ServiceCategoryBrightcovePlayerId,
        ShowMatrixImage,
        ArticleTypeUrlPrefix = 69,
        ShowMatrixImagesForFeatured = 66,
        /// <summary>
        /// DisplayProductCountForCategory is 68; a member added after it without a value would
        /// become 69, the value of ArticleTypeUrlPrefix.
        /// </summary>
        DisplayProductCountForCategory = 68,
        PageCustomAdCode = 73,
        OasCustomAdCode,
        LoginRequiredToViewSite,
        ArticleTypeCustomProperty,
        PageSpecificAnalyticsCode = 80,
        VPLeadDeploymentEnabled,
        SubstitutePageId,
        SiteParameterNoLeadText,
        SubstitutePageExternalUrl,
        MatrixProductRowImageSizeExtension,
        PageCustomCssClass,
        SiteParameterPrivacyPolicyUrl,
        SiteParameterOffline,
        SiteCustomHeaderScript,
        SecondaryLeadFormButtonText,
        DirectClickThrough,
        DirectClickThroughButtonText,
        CopyLeadsToEmailAddress = 94,
        DisplayImagesInRelatedProductModule,
        JavaScriptStartupInclude = 99,
        DisableAllAction = 101,
        ImageGallerySingleImageSize,
        SiteBodyHtml,
        DisableAllActionProduct,
        SubHomePrefix,
        ShowModelCount,
        ShowRequestInformationLink,
        VendorTextAlternative = 109,
        ArticleTypeFixedProducts,
        CategoryColumnBased,
        CategoryCategoryLevelLeads,
        VendorSubmitLeadsForIndividualProducts,
        AssociateSearchCategoryId,
        GuidedBrowsePrefixLabel,
        GuidedBrowseSuffixLabel,
        GuidedBrowseRecordsPerPage,
        VerticalMatrixFullSpecificationLength,
        LoginRequiredToViewPrices,
        SiteFeaturedItemCount,
        FeaturedItemCount,
        FeaturedItemRelavancy,
        MatrixDisplayMissingProducts,
        HorizontalMatrixShowRequestInfoForAllButton,
        SearchCategoryNamingRule,
        DisableLeadSubmissionFromOtherLeadForms,
        ForumMostRecentPostDays,
        SearchCategoryVendorFilter,
        CompletenessMultiplier,
        SearchPanelDefaultTitle,
        SecondaryLeadFormButton,
        BusinessValueMultiplier,
        VendorDisplayInternationalContactFirst,
        GuidedBrowseNamingRule,
        MatrixShowPriceAndNoLeadText,
        ShowVendorAddress,
        ShowVendorEmail,
        ShowVendorPhoneNumbers,
        ShowVendorWebsite,
        ShowSecondaryAction,
        MatrixShowVendorAddress,
        SearchPanelOverridePageTitle,
        FixedGuidedBrowseId,
        HasSiteMapPriorityTag,
        PagePriority,
        ChangeFrequency,
        OverrideCategoryPageTitle,
        DisplayRatings,
        /// <summary>
        /// PageHideTitle restarts at 152 after DisplayRatings = 148, and this run ends at
        /// VendorTopTenContent = 175.
        /// </summary>
        PageHideTitle = 152,
        IncludeCatalogNumberInSeoTags,
        CategoryDescriptionSingular,
        CategoryDescriptionPlural,
        CategoryQuickLinks,
        GuidedBrowseModuleTitleDefaultRule,
        EnableVendorCompression,
        VendorCompressionExpandCount,
        VendorCompressionInitialCount,
        VendorCompressionPageSize,
        PersistUserLogin,
        AuthenticationCookieExpirationPeriod,
        EnableProductBasedArticleClickThroughs,
        DefaultSiteClickthrough,
        EnableAutoPlayingVideoArticles,
        SearchProvider,
        FeaturedWeightPercentage,
        StandardWeightPercentage,
        MinimizedWeightPercentage,
        SiteParameterHidePriceInfo,
        VendorSummaryText,
        VendorManualProductCategoryIds,
        VendorArticle,
        VendorTopTenContent,
        /// <summary>
        /// Starts the last run, which counts up to ShowAskAQuestionLeadType = 222, so a member
        /// appended at the end gets 223.
        /// </summary>
        IncludeQuantityInSeoTags = 177,
        DisplayRegistrationFormInModal,
        VendorProfileDisplayOptions,
        FeaturedProductsHeaderText,
        PermanentlyDisabledProduct,
        EnableNoFollowInTextResource,
        DefaultCategorySearchText,
        DefaultCategorySearchAspect,
        DefaultCategorySeachOptions,
        ShowAllCategoryProductsInInitView,
        ProductRunStartDate,
        ProductRunEndDate,
        ProductRunDisabledDate,
        FixedGuidedBrowseEmbedInProductDirectory,
        ShowSearchText,
        EnableFilteringVendorFilter,
        ShowCitationsCountForProduct,
        SiteRegistrationConfirmationTemplate,
        ArticleCaption,
        MatrixPricingInfoText,
        ArticleDetailClickthroughTypeId,
        ExternalSubstitutePageOpenInNewWindow,
        MatrixImageToSupplierPage,
        FeaturedPlusWeightPercentage,
        EnableRealTimeLeads,
        VendorLeadUrl,
        VendorLeadTrackingScript,
        ProductImageGallerySingleImageClass,
        DisableFeaturedStatusofProducts,
        DisableFeaturedPlusStatusofProducts,
        FeaturedDisplayText,
        FeaturedPlusDisplayText,
        EnableRealtimeVendorAPI,
        ArticlePublishDateFormat,
        VendorLeadReportPassword,
        RapidRuleFileContent,
        UserLoginMaxAttempts,
        UserLoginTimeLimit,
        UserLockedAdminContactEmail,
        PageXFrameOptions,
        ResetPasswordEmailHeader,
        ResetPasswordEmailBody,
        ResetPasswordEmailSubjectHeader,
        PageSpecificStyles,
        ApplyPageSpecificStylesOnly,
        ShowAskAQuestionLeadType,
    }

    public enum ResourceType
    {
        None,
        Link,
        Image,
        Video,
        FlashFile,
        EmbeddedCode,
        LeadForm,
        RelatedProduct,
        RelatedCategory,
        Text,
        ArticleTools,
        Metadata,
        ExhibitionVendorSpecial,
        Advertisement,
        ArticleList,
        HorizontalMatrix,
        RelatedVendor,
        MultimediaGallery,
        Rating
    }

    public enum ReviewEmailType
    {
        None,
        ConfirmationEmail,
        PublishedEmail
    }

    public enum ReviewListDisplaySetting
    {
        None,
        Title,
        Synopsis,
        Rating,
        Image,
        RelatedVendor,
        RelatedProduct,
        ReviewAuthor,
        ReviewDate,
        TitleAuthorDateSynopsisCombined,
        AuthorPositionOrganizationCombined
    }

    public enum ReviewStatus
    {
        None,
        Accepted,
        Rejected,
        FurtherEditsNeeded,
        Payment,
        Closed,
        Draft
    }

    [Flags]
    public enum CategorySearchGroupDisplayOption
    {
        None = 0,
        ShowInMatrix = 1,
        ShowInComparePage = 2,
        /// <summary>
        /// ShowInAll = 3 equals ShowInMatrix | ShowInComparePage, so HasFlag(ShowInMatrix) is true
        /// for both ShowInMatrix and ShowInAll, and a value of 3 prints as "ShowInAll".
        /// </summary>
        ShowInAll = 3,
    }

    public enum GuidedBrowseType
    {
        GuidedBrowse = 1,
        FixedGuidedBrowse = 2
    }

    /// <summary>
    /// Shares member names with ListType but not their numbers: here AlphabeticalIndex = 1 and
    /// SearchOptionList = 2, while in ListType SearchOptionList = 1. Converting between the two
    /// needs a mapping by name, because a plain cast of ListType.SearchOptionList yields
    /// AlphabeticalIndex.
    /// </summary>
    public enum GuidedBrowseStartingMethod
    {
        None = 0,
        AlphabeticalIndex = 1,
        SearchOptionList = 2,
    }

    public enum ArticleAutoFilter
    {
        None = 0,
        Category = 1,
        Vendor = 2,
        Product = 3,
        Article = 4,
        SearchOption = 5,
    }

    /// <summary>
    /// Every member has an explicit value from 0 to 14, so reordering the lines does not change any
    /// number.
    /// </summary>
    public enum ArticleListDisplaySetting
    {
        None = 0,
        Title = 1,
        ThumbnailImage = 2,
        ArticleAuthorNames = 3,
        DatePublished = 4,
        ArticleType = 5,
        ArticleSynopsis = 6,
        ArticleRating = 7,
        Vendor = 8,
        VideoLength = 9,
        UserReviewRating = 10,
        ArticleCaption = 11,
        ArticleAuthorOrganization = 12,
        ArticleAuthorSpeakerTitle = 13,
        ArticleAuthorDegree = 14
    }

    public enum ArticleListRetrievalMode
    {
        None = 0,
        Default = 1,
        ContentAndArticleType = 2
    }

    /// <summary>
    /// Runs implicitly from None = 0 to AssociateContentSortOrder = 9.
    /// </summary>
    public enum ArticleSort
    {
        None,
        Title,
        DatePublished,
        NumberOfComments,
        NumberOfViewsForWeek,
        NumberOfViewsAll,
        Relevance,
        CategoryRelevance,
        SearchOption,
        AssociateContentSortOrder
    }

    public enum ProductDisplaySetting
    {
        None = 0,
        VendorName = 1,
        RequestInfoButton = 2,
        ProductSummary = 3,
        ProductTitle = 4,
        ProductImage = 5,
        ProductUrl = 6,
        RelatedContent = 7,
        ReadMoreLink = 8,

    }
}
