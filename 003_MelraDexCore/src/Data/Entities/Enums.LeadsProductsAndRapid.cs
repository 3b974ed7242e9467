/*
 * Declares the enumerations for leads, lead form fields, matrices, multimedia, products, ranks and
 * the Rapid update workflow, plus string keys for multimedia item settings. Several of these start
 * at 1 or -1 rather than 0, so an unset field is not always a named member, or not the None
 * member.
 */
using MelraDex.Core.Web.UI.DisplayAttributes;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// None is -1, so the implicit run starts with LeadForm = 0 and ends with OfficeSetup = 3;
    /// default(LeadOriginType) is therefore LeadForm, not None.
    /// </summary>
    public enum LeadOriginType
    {
        None = -1,
        LeadForm,
        OtherVendor,
        ThankYouPage,
        OfficeSetup
    }

    public enum LeadFieldInputType
    {
        None,
        TextBox,
        DropDownList
    }

    public enum LeadStatus
    {
        None = 0,
        Created = 1,
        Confirmed = 2,
        Queued = 3,
        Sent = 4,
        Deleted = 5,
        Presented = 6,
        Deployed = 7,
    }

    public enum LinkType
    {
        None = 0,
        Popup = 1,
        Blank = 2
    }

    public enum LocationType
    {
        None,
        Country,
        Region,
        State
    }

    public enum MatrixDisplayStatus
    {
        Inherit = 0,
        VerticalMatrix = 1,
        VendorMatrix = 2,
    }

    public enum MatrixType
    {
        None,
        MatrixA = 1,
        MatrixB = 2,
        MatrixC = 3,
        MatrixD = 4
    }

    /// <summary>
    /// Each constant's value is the same text as its name, including the spelling BritecoveId, so a
    /// settings key must match that exact text.
    /// </summary>
    internal static class MultimediaItemSettingKey
    {
        public const string ExternalLinkType = "ExternalLinkType";
        public const string ExternalLink = "ExternalLink";
        public const string ImageLocation = "ImageLocation";
        public const string BritecoveId= "BritecoveId";
    }

    /// <summary>
    /// Has the same names and numbers as LinkType (None 0, Popup 1, Blank 2), so a numeric cast
    /// between the two maps each member to the one of the same name.
    /// </summary>
    public enum MultimediaLinkType
    {
        None = 0,
        Popup = 1,
        Blank = 2
    }

    public enum MultimediaType
    {
        None = 0,
        Image = 1,
        Video = 2
    }

    public enum PageCategory
    {
        None,
        TrunkCategory,
        BranchCategory,
        LeafCategory,
        MetadataPages
    }

    public enum PredefinedFieldType
    {
        None,
        Salutation,
        FirstName,
        LastName,
        Address1,
        Address2,
        City,
        State,
        Country,
        Submit,
        Cancel,
        Next,
        Previous,
        Email,
        PostalCode,
        Phone,
        Company,
        LeadSubmit,
        Password,
        SelectedProductList,
        ConfirmPassword,
        Update,
        SubmitOtherVendorProductLeads,
        NewsletterSubscription,
        OptinSubscription,
        DoubleOptinSubscription,
        AgreeToTermsAndCondition,
        EmailOptIn
    }

    public enum ProductSort
    {
        None,
        DateCreated,
        NumberOfViewsForWeek,
        NumberOfViewsAll
    }

    /// <summary>
    /// Disabled is 0, so an unset ProductStatus reads as Disabled.
    /// </summary>
    public enum ProductStatus
    {
        Disabled = 0,
        Enabled = 1,
        All = 2,
        NotAvailable = 3
    }

    public enum ProductType
    {
        None,
        Product,
        Service,
        Generic,
        Model
    }

    /// <summary>
    /// No member is 0, so default(Rank) matches no name. Values fall from FeaturedPlus = 4 to
    /// Minimized = 1 in the listed order, so numeric comparison orders them, e.g. Featured &gt;
    /// Standard.
    /// </summary>
    public enum Rank
    {
        [EnumDisplayName(DisplayName = "Featured Plus")]
        FeaturedPlus = 4,
        [EnumDisplayName(DisplayName = "Featured")]
        Featured = 3,
        [EnumDisplayName(DisplayName = "Standard")]
        Standard = 2,
        [EnumDisplayName(DisplayName = "Minimized")]
        Minimized = 1
    }

    public enum RegionType
    {
        None,
        Country,
        State
    }

    public enum RapidDataProcessStatus
    {
        Pending = 1, //0 was default hence remapping it . 
        Completed = 2,
        Error = 3
    }

    public enum RapidProductUpdateType
    {
        None = 0 ,
        Insert = 1,
        Update = 2,
        Delete = 3,
        Error = 4
    }

    /// <summary>
    /// RapidState and RapidStatus both start at 1, so a zero value in either matches no member.
    /// </summary>
    public enum RapidState
    {
        Reports = 1,
        ProductionPush = 2,
        Completed = 3,
        CleanUp = 4
    }

    public enum RapidStatus
    {
        Pending = 1,
        Queue = 2,
        InProgress = 3,
        Finished = 4,
        Canceled = 5
    }

    public enum RapidTaskEffectedRecordCountType
    {
        InsertedProductCount = 1,
        UpdatedProductCount = 2,
        DeletedProductCount = 3,
        ErrorCount = 4,
        UnchangedProductCount = 5,
        ReEnabledProductCount = 6,
        IgnoredInRapidProductCount = 7,
        IgnoredSearchOptionProductCount = 8,
    }

    public enum RapidTaskType
    {
        Update = 1,
        UpdatePlus = 2,
        Insert = 3,
        Delete = 4,
        Reports = 5,
        CleanUp = 6,
        //Reporting Reports
        ReportingInsertReport = 7,
        ReportingUpdateReport = 8,
        ReportingDeleteReport = 9,
        ReportingErrorReport = 10,
        //ProductionPush Reports
        ProductionPushInsertReport = 11,
        ProductionPushUpdateReport = 12,
        ProductionPushDeleteReport = 13,
        ProductionPushErrorReport = 14,
        /// <summary>
        /// Report types span 7 to 17, but the Reporting reports are split into 7 to 10 and 15 to
        /// 17, with the ProductionPush reports 11 to 14 between them; a range test of 7 to 10
        /// misses ReportingReEnabledReport and the two ignored-product reports.
        /// </summary>
        ReportingReEnabledReport = 15,
        ReportingIgnoredSearchOptionReport = 16,
        ReportingIgnoredInRapidReport = 17,
    }
}
