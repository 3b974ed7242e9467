/*
 * Translates enum values from the entity layer into display text for labels and lists, and for a
 * few enums turns that text back into the enum's integer value. Every method is static and built
 * around one switch, with no state kept between calls. Most enum-to-text methods start from an
 * empty string, so a value without a case comes back as "" rather than null. Text-to-value methods
 * match exact, case-sensitive strings and fall back to -1, 0 or the enum default. A round trip
 * only works where both directions list the same strings, as for author settings, campaign
 * statuses, article and product display settings and product sorting.
 */
using System;
using System.Collections.Generic;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web.UI.Extensions;

namespace MelraDex.Core.Helpers
{
    /// <summary>
    /// The class holds no fields. The only calls that reach beyond it are the service factory in
    /// GetImageSizeExtensionName and the rank DisplayName extension in GetRankDisplayName.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Get friendly displayed sectiontype name 
        /// </summary>
        public static string SectionTypeEnumText(SectionType sectionType)
        {
            // Starting empty means a value without a case, such as an int cast to SectionType that
            // no member defines, returns "" instead of null. A caller that shows the result gets a
            // blank label rather than an exception.
            string sectionTypeText = string.Empty;
            switch (sectionType)
            {
                // Labels of two words gain a space, such as "Flash File" and "Embedded Code", even
                // though the member names are joined. Any reverse lookup of these labels would
                // have to match the spaced form exactly.
                case SectionType.Text:
                    sectionTypeText = "Text";
                    break;
                case SectionType.Link:
                    sectionTypeText = "Link";
                    break;
                case SectionType.Image:
                    sectionTypeText = "Image";
                    break;
                case SectionType.Video:
                    sectionTypeText = "Video";
                    break;
                case SectionType.Highlighted:
                    sectionTypeText = "Highlighted";
                    break;
                case SectionType.FlashFile:
                    sectionTypeText = "Flash File";
                    break;
                case SectionType.EmbeddedCode:
                    sectionTypeText = "Embedded Code";
                    break;
                case SectionType.RelatedProducts:
                    sectionTypeText = "Related Products";
                    break;
                case SectionType.LeadForm:
                    sectionTypeText = "Lead Form";
                    break;
                case SectionType.RelatedCategories:
                    sectionTypeText = "Related Categories";
                    break;
            }
            // An unlisted value reaches this line with sectionTypeText still empty.
            return sectionTypeText;
        }

        /// <summary>
        /// Get friendly author display setting name
        /// </summary>
        public static string AuthorDisplaySettings(AuthorDataItem authorDataItem)
        {
            // Uses the same empty-string fallback. These ten labels are the exact strings that
            // GetAuthorDisplaySetting below accepts, so editing a text here without editing the
            // matching case there breaks the round trip for that setting.
            string settingText = string.Empty;
            switch (authorDataItem)
            {
                case AuthorDataItem.AuthorName:
                    settingText = "Author Name";
                    break;
                case AuthorDataItem.Department:
                    settingText = "Department";
                    break;
                case AuthorDataItem.Organization:
                    settingText = "Organization";
                    break;
                case AuthorDataItem.Position:
                    settingText = "Position";
                    break;
                case AuthorDataItem.Image:
                    settingText = "Image";
                    break;
                case AuthorDataItem.AboutAuthor:
                    settingText = "About Author";
                    break;
                case AuthorDataItem.AuthorDescription:
                    settingText = "Author Description";
                    break;
                case AuthorDataItem.AuthorDegree:
                    settingText = "Author Degree";
                    break;
                case AuthorDataItem.AuthorSpeakerTitle:
                    // AuthorSpeakerTitle is shown as "Speaker Title" without the "Author" prefix,
                    // unlike "Author Degree" and "Author Type". GetAuthorDisplaySetting keys on
                    // this same shorter text.
                    settingText = "Speaker Title";
                    break;
                case AuthorDataItem.AuthorType:
                    settingText = "Author Type";
                    break;
            }
            return settingText;
        }

        /// <summary>
        /// Inverse of AuthorDisplaySettings: takes the label text and returns the enum's integer
        /// value. Matching is exact and case-sensitive, so "author name", or a label with a
        /// trailing space, misses every case. Example: "Speaker Title" returns
        /// (int)AuthorDataItem.AuthorSpeakerTitle, and "Image" returns (int)AuthorDataItem.Image.
        /// </summary>
        public static int GetAuthorDisplaySetting(string authorDataItem)
        {
            switch (authorDataItem)
            {
                case "Author Name":
                    return (int)AuthorDataItem.AuthorName;
                case "Department":
                    return (int)AuthorDataItem.Department;
                case "Organization":
                    return (int)AuthorDataItem.Organization;
                case "Position":
                    return (int)AuthorDataItem.Position;
                case "Image":
                    return (int)AuthorDataItem.Image;
                case "About Author":
                    return (int)AuthorDataItem.AboutAuthor;
                case "Author Description":
                    return (int)AuthorDataItem.AuthorDescription;
                case "Author Degree":
                    return (int)AuthorDataItem.AuthorDegree;
                case "Speaker Title":
                    return (int)AuthorDataItem.AuthorSpeakerTitle;
                case "Author Type":
                    return (int)AuthorDataItem.AuthorType;
                // -1 marks text that matches no case. A null string also lands here, because a
                // switch on a null string goes to default without throwing. Other lookups in this
                // class use 0 as their miss value, so the value to check depends on which method
                // was called.
                default:
                    return -1;
            }
        }
        /// <summary>
        /// Inverse of GetCampaignStatusName further down. Each of its ten strings appears here with
        /// the same casing, including "Publish and Deploy" with a lower-case "and" and "Up For
        /// Review" with a capital "For". A name produced there therefore maps back to the same
        /// status value here.
        /// </summary>
        public static int GetCampaignStatusByText(string campaignStatusText)
        {
            switch (campaignStatusText)
            {
                case "Approved":
                    return (int)CampaignStatus.Approved;
                case "Canceled":
                    return (int)CampaignStatus.Canceled;
                case "Created":
                    return (int)CampaignStatus.Created;
                case "Deployed":
                    return (int)CampaignStatus.Deployed;
                case "Materials Received":
                    return (int)CampaignStatus.MaterialsReceived;
                case "Publish and Deploy":
                    return (int)CampaignStatus.PublishAndDeploy;
                case "Scheduled":
                    return (int)CampaignStatus.Scheduled;
                case "Suspended":
                    return (int)CampaignStatus.Suspended;
                case "Up For Review":
                    return (int)CampaignStatus.UpForReview;
                case "Archived":
                    return (int)CampaignStatus.Archived;
                // Unmatched or null text returns -1, the same miss value as
                // GetAuthorDisplaySetting.
                default:
                    return -1;
            }
        }
        #region Resource Type

        /// <summary>
        /// Methods that returns friendly Resource Type name
        /// </summary>
        public static string ResourceTypeEnumText(ResourceType resourceType)
        {
            // Resource types use the same empty-string fallback. Several labels match
            // SectionTypeEnumText ("Embedded Code", "Flash File", "Lead Form"), but the related
            // entries are singular here ("Related Category", "Related Product") and plural for
            // sections.
            string resourceTypeText = string.Empty;
            switch (resourceType)
            {
                case ResourceType.EmbeddedCode:
                    resourceTypeText = "Embedded Code";
                    break;
                case ResourceType.FlashFile:
                    resourceTypeText = "Flash File";
                    break;
                case ResourceType.Image:
                    resourceTypeText = "Image";
                    break;
                case ResourceType.Video:
                    resourceTypeText = "Video";
                    break;
                case ResourceType.LeadForm:
                    resourceTypeText = "Lead Form";
                    break;
                case ResourceType.Link:
                    resourceTypeText = "Link";
                    break;
                case ResourceType.ArticleTools:
                    resourceTypeText = "Article Tools";
                    break;
                case ResourceType.Metadata:
                    // Metadata is split into two words, "Meta Data", so this label does not simply
                    // space out the member name.
                    resourceTypeText = "Meta Data";
                    break;
                case ResourceType.RelatedCategory:
                    resourceTypeText = "Related Category";
                    break;
                case ResourceType.RelatedProduct:
                    resourceTypeText = "Related Product";
                    break;
                case ResourceType.Text:
                    resourceTypeText = "Text";
                    break;
                case ResourceType.ExhibitionVendorSpecial:
                    resourceTypeText = "Exhibition Vendor Special";
                    break;
                case ResourceType.HorizontalMatrix:
                    resourceTypeText = "Horizontal Matrix";
                    break;
                case ResourceType.MultimediaGallery:
                    resourceTypeText = "Multimedia Gallery";
                    break;
                // Rating is the last listed member. Any other ResourceType value leaves
                // resourceTypeText empty.
                case ResourceType.Rating:
                    resourceTypeText = "Rating";
                    break;
            }
            return resourceTypeText;
        }
        #endregion

        #region Article List Display Settings

        /// <summary>
        /// Gets friendly display text for the ArticleListDisplaySetting
        /// </summary>
        public static string ArticleListDisplaySettings(ArticleListDisplaySetting setting)
        {
            // Produces the text set that GetArticleListDisplaySettings below parses. All fourteen
            // members listed here have a matching string case there, so a label shown from this
            // method converts back to the same member.
            string settingText = string.Empty;
            switch (setting)
            {
                case ArticleListDisplaySetting.ArticleAuthorNames:
                    settingText = "Article Author Names";
                    break;
                case ArticleListDisplaySetting.DatePublished:
                    settingText = "Date Published";
                    break;
                // "Article Rating" here and "User Review Rating" further down are separate members
                // with separate labels and separate reverse keys.
                case ArticleListDisplaySetting.ArticleRating:
                    settingText = "Article Rating";
                    break;
                case ArticleListDisplaySetting.ArticleSynopsis:
                    settingText = "Article Synopsis";
                    break;
                case ArticleListDisplaySetting.ArticleType:
                    settingText = "Article Type";
                    break;
                case ArticleListDisplaySetting.ThumbnailImage:
                    settingText = "Thumbnail Image";
                    break;
                case ArticleListDisplaySetting.Title:
                    settingText = "Title";
                    break;
                case ArticleListDisplaySetting.Vendor:
                    settingText = "Vendor";
                    break;
                case ArticleListDisplaySetting.VideoLength:
                    settingText = "Video Length";
                    break;
                case ArticleListDisplaySetting.UserReviewRating:
                    settingText = "User Review Rating";
                    break;
                case ArticleListDisplaySetting.ArticleCaption:
                    settingText = "Article Caption";
                    break;
                case ArticleListDisplaySetting.ArticleAuthorOrganization:
                    // The three author-related members drop the "Article" prefix in their text:
                    // "Author Organization", "Author Speaker Title" and "Author Degree". These
                    // shortened strings are also the keys the reverse lookup uses.
                    settingText = "Author Organization";
                    break;
                case ArticleListDisplaySetting.ArticleAuthorSpeakerTitle:
                    settingText = "Author Speaker Title";
                    break;
                case ArticleListDisplaySetting.ArticleAuthorDegree:
                    // "Author Degree" is also the text AuthorDisplaySettings returns for
                    // AuthorDataItem.AuthorDegree. Each enum is resolved by its own method, so the
                    // shared text never crosses from one enum to the other inside a single call.
                    settingText = "Author Degree";
                    break;
            }
            return settingText;
        }
        /// <summary>
        /// Get Enum value (int) for the ArticlelistDisplaySetting
        /// </summary>
        public static int GetArticleListDisplaySettings(string settingItem)
        {
            // Returns the integer value of the setting whose label equals settingItem exactly,
            // with case counted. Example: "Video Length" returns
            // (int)ArticleListDisplaySetting.VideoLength, while "video length" falls to the
            // default.
            switch (settingItem)
            {
                case "Article Author Names":
                    return (int)ArticleListDisplaySetting.ArticleAuthorNames;
                case "Date Published":
                    return (int)ArticleListDisplaySetting.DatePublished;
                case "Article Rating":
                    return (int)ArticleListDisplaySetting.ArticleRating;
                case "Article Synopsis":
                    return (int)ArticleListDisplaySetting.ArticleSynopsis;
                case "Article Type":
                    return (int)ArticleListDisplaySetting.ArticleType;
                case "Thumbnail Image":
                    return (int)ArticleListDisplaySetting.ThumbnailImage;
                case "Title":
                    return (int)ArticleListDisplaySetting.Title;
                case "Vendor":
                    return (int)ArticleListDisplaySetting.Vendor;
                case "Video Length":
                    return (int)ArticleListDisplaySetting.VideoLength;
                case "User Review Rating":
                    return (int)ArticleListDisplaySetting.UserReviewRating;
                case "Article Caption":
                    return (int)ArticleListDisplaySetting.ArticleCaption;
                case "Author Organization":
                    return (int)ArticleListDisplaySetting.ArticleAuthorOrganization;
                case "Author Speaker Title":
                    return (int)ArticleListDisplaySetting.ArticleAuthorSpeakerTitle;
                case "Author Degree":
                    return (int)ArticleListDisplaySetting.ArticleAuthorDegree;
                // Unknown or null text yields 0 rather than -1. If ArticleListDisplaySetting has a
                // member whose value is 0, a miss and that member give the same number.
                default:
                    return 0;
            }
        }
        #endregion

        #region Product Display Setting

        /// <summary>
        /// Gets friendly Product Display Setting value
        /// </summary>
        public static string GetProductDisplaySetting(ProductDisplaySetting setting)
        {
            // Two overloads share the name GetProductDisplaySetting. This one takes the enum and
            // returns text; the one below takes text and returns the int. The compiler picks
            // between them by argument type, so a string argument always reaches the reverse
            // lookup. Both list the same eight labels.
            string settingText = string.Empty;
            switch (setting)
            {

                case ProductDisplaySetting.ProductImage:
                    settingText = "Product Image";
                    break;
                case ProductDisplaySetting.ProductSummary:
                    settingText = "Product Summary";
                    break;
                case ProductDisplaySetting.ProductTitle:
                    settingText = "Product Title";
                    break;
                case ProductDisplaySetting.ProductUrl:
                    // "Product Url" keeps the member's mixed casing. The reverse lookup matches
                    // only this casing, so "Product URL" would miss and return 0.
                    settingText = "Product Url";
                    break;
                case ProductDisplaySetting.RequestInfoButton:
                    settingText = "Request Info Button";
                    break;
                case ProductDisplaySetting.VendorName:
                    settingText = "Vendor Name";
                    break;
                case ProductDisplaySetting.RelatedContent:
                    settingText = "Related Content";
                    break;
                case ProductDisplaySetting.ReadMoreLink:
                    settingText = "Read More Link";
                    break;
            }
            // Values outside the eight cases return "", which the string overload below would map
            // to 0.
            return settingText;
        }

        /// <summary>
        /// Get Enum value (int) for the ProductDisplaySetting
        /// </summary>
        public static int GetProductDisplaySetting(string settingItem)
        {
            // Exact, case-sensitive match against the eight labels above. Example: "Read More
            // Link" returns (int)ProductDisplaySetting.ReadMoreLink, and "Request Info Button"
            // returns (int)ProductDisplaySetting.RequestInfoButton.
            switch (settingItem)
            {
                case "Product Image":
                    return (int)ProductDisplaySetting.ProductImage;
                case "Product Summary":
                    return (int)ProductDisplaySetting.ProductSummary;
                case "Product Title":
                    return (int)ProductDisplaySetting.ProductTitle;
                case "Product Url":
                    return (int)ProductDisplaySetting.ProductUrl;
                case "Request Info Button":
                    return (int)ProductDisplaySetting.RequestInfoButton;
                case "Vendor Name":
                    return (int)ProductDisplaySetting.VendorName;
                case "Related Content":
                    return (int)ProductDisplaySetting.RelatedContent;
                case "Read More Link":
                    return (int)ProductDisplaySetting.ReadMoreLink;
                // Unknown or null text yields 0, the same fallback as the article list lookup and
                // not the -1 used by the author and campaign lookups.
                default:
                    return 0;
            }
        }
        #endregion

        /// <summary>
        /// Gets String Display value for various trigger types.
        /// </summary>
        public static string GetTriggerTypeDisplayName(TriggerType triggerType)
        {
            // Covers five trigger kinds. Any other value returns "". "Onetime" is written as a
            // single word, unlike the member's two capitals.
            string triggerName = string.Empty;
            switch (triggerType)
            {
                case TriggerType.DailyTrigger:
                    triggerName = "Daily Trigger";
                    break;
                case TriggerType.HourlyTrigger:
                    triggerName = "Hourly Trigger";
                    break;
                case TriggerType.WeeklyTrigger:
                    triggerName = "Weekly Trigger";
                    break;
                case TriggerType.OnetimeTrigger:
                    triggerName = "Onetime Trigger";
                    break;
                case TriggerType.MinutelyTrigger:
                    triggerName = "Minutely Trigger";
                    break;
            }
            return triggerName;
        }

        /// <summary>
        /// Gets String Display value for the days a daily trigger runs on.
        /// </summary>
        public static string GetDailyTriggerPerformTaskName(DailyTriggerPerformTask dailyTriggerPerformTask)
        {
            // These labels keep internal capitals ("EveryDay", "WeekDays") instead of the spaced
            // style used elsewhere in this class. An ordinal comparison against "Everyday" or
            // "Week Days" would not match them.
            string taskName = string.Empty;
            switch (dailyTriggerPerformTask)
            {
                case DailyTriggerPerformTask.Everyday:
                    taskName = "EveryDay";
                    break;
                case DailyTriggerPerformTask.Weekdays:
                    taskName = "WeekDays";
                    break;
            }
            return taskName;
        }

        /// <summary>
        /// Get Article Sorting Parameter Name By ID
        /// </summary>
        public static string GetArticleListSortingParameters(ArticleSort articleSort)
        {
            // Maps nine sort options, and unlisted values return "". "Date Published" is the same
            // text ArticleListDisplaySettings gives for DatePublished. The two view-count labels
            // match those in GetProductListSortingParameters letter for letter.
            string articleSortName = string.Empty;
            switch (articleSort)
            {
                case ArticleSort.Title:
                    articleSortName = "Title";
                    break;
                case ArticleSort.DatePublished:
                    articleSortName = "Date Published";
                    break;
                case ArticleSort.NumberOfComments:
                    articleSortName = "Number of Comments";
                    break;
                case ArticleSort.NumberOfViewsForWeek:
                    articleSortName = "Number of Views for Week";
                    break;
                case ArticleSort.NumberOfViewsAll:
                    articleSortName = "Number of Views All";
                    break;
                case ArticleSort.Relevance:
                    articleSortName = "Relevance";
                    break;
                case ArticleSort.CategoryRelevance:
                    articleSortName = "Category Relevance";
                    break;
                case ArticleSort.SearchOption:
                    articleSortName = "Search Option";
                    break;
                case ArticleSort.AssociateContentSortOrder:
                    // AssociateContentSortOrder is shown as "Associated Content Sort Order", with
                    // "Associated" in place of the member's "Associate".
                    articleSortName = "Associated Content Sort Order";
                    break;
            }
            return articleSortName;
        }

        public static string GetContentTypeName(ContentType contentType)
        {
            // Seven content types get hand-written labels. Every other value goes to the default
            // branch, so this method, unlike most here, does not return "" for a named member.
            string contentTypeName = string.Empty;
            switch (contentType)
            {
                case ContentType.ProductSpecifications:
                    contentTypeName = "Product Specifications";
                    break;
                case ContentType.ProductVendorPrice:
                    // ProductVendorPrice is shown simply as "Price", not as a spaced form of its
                    // member name.
                    contentTypeName = "Price";
                    break;
                case ContentType.ArticleType:
                    contentTypeName = "Article Type";
                    break;
                case ContentType.SearchGroup:
                    contentTypeName = "Search Group";
                    break;
                case ContentType.SearchOption:
                    contentTypeName = "Search Option";
                    break;
                case ContentType.ForumTopic:
                    contentTypeName = "Forum Topic";
                    break;
                case ContentType.ForumThread:
                    contentTypeName = "Forum Thread";
                    break;
                // Any member without its own case returns Enum.ToString(), which for a named
                // member is its identifier with no spaces. Such labels therefore read differently
                // from the spaced ones above.
                default:
                    contentTypeName = contentType.ToString();
                    break;
            }
            return contentTypeName;
        }

        public static string GetCompletenessFactorName(CompletenessFactor completenessFactor)
        {
            // Only Price has a label. Every other CompletenessFactor value returns "".
            string completenessFactorName = string.Empty;
            switch (completenessFactor)
            {
                case CompletenessFactor.Price:
                    completenessFactorName = "Price";
                    break;
            }
            return completenessFactorName;
        }

        public static string GetTaskTypeName(TaskType taskType)
        {
            // Maps scheduled task kinds to labels. A TaskType without a case here returns "", so
            // that task's name shows as blank wherever this text is displayed.
            string taskTypeName = string.Empty;

            switch (taskType)
            {
                case TaskType.CreateSiteMap:
                    // "Sitemap" has a lower-case m in the label, although the member reads
                    // CreateSiteMap.
                    taskTypeName = "Create Sitemap";
                    break;
                case TaskType.RecreateCategoryProductCount:
                    taskTypeName = "Recreate Category Product Count";
                    break;
                case TaskType.RecreateFullTextCatalog:
                    taskTypeName = "Recreate Full Text Catalog";
                    break;
                case TaskType.RetrieveCampaignStatistics:
                    taskTypeName = "Retrieve Campaign Statistics";
                    break;
                case TaskType.ManageCampaigns:
                    taskTypeName = "Manage Campaigns";
                    break;
                case TaskType.UpdateFullTextCatalog:
                    taskTypeName = "Update Full Text Catalog";
                    break;
                case TaskType.CreateContentViewSummary:
                    taskTypeName = "Create Content View Summary";
                    break;
                case TaskType.DeployLeads:
                    taskTypeName = "Deploy Leads";
                    break;
                case TaskType.DownloadBulkEmailSubscriberList:
                    taskTypeName = "Download Bulk Email Subscriber List";
                    break;
                case TaskType.ClearLogEntries:
                    taskTypeName = "Clear Log Entries";
                    break;
                case TaskType.ClearTaskHistory:
                    taskTypeName = "Clear Task History";
                    break;
                case TaskType.DailyRegisteredUserList:
                    taskTypeName = "Daily Registered User List";
                    break;
                // Three Elastic Search tasks (update, recreate and cleanup further down) each have
                // their own member and label. Their labels share the words "Elastic Search Index".
                case TaskType.UpdateElasticSearchIndex:
                    taskTypeName = "Update Elastic Search Index";
                    break;
                case TaskType.UpdateProductCompleteness:
                    taskTypeName = "Update Product Completeness";
                    break;
                case TaskType.UpdateContentLocation:
                    taskTypeName = "Update Content Location";
                    break;
                case TaskType.UpdateSearchMapping:
                    taskTypeName = "Update Search Mapping";
                    break;
                case TaskType.RecreateElasticSearchIndex:
                    taskTypeName = "Recreate Elastic Search Index";
                    break;
                case TaskType.UpdateArticleDisplayStatus:
                    taskTypeName = "Update Article Display Status";
                    break;
                case TaskType.UpdateProductDisplayStatus:
                    taskTypeName = "Update Product Display Status";
                    break;
                case TaskType.AssociateArticleToArticle:
                    taskTypeName = "Associate Article To Article";
                    break;
                case TaskType.CreateTemplateReportExcelFile:
                    taskTypeName = "Create Template Report Excel File";
                    break;
                case TaskType.AssociateVendorAllProductsToArticle:
                    taskTypeName = "Associate Vendor All Products To Article";
                    break;
                case TaskType.UpdateAllProductsWithVendorSettingsTemplate:
                    taskTypeName = "Update All Products With Vendor Settings Template";
                    break;
                case TaskType.SearchContentModifiedQueueConsumer:
                    taskTypeName = "Search Content Modified Queue Consumer";
                    break;
                case TaskType.UpdateUnsubscriptions:
                    taskTypeName = "Update Unsubscriptions";
                    break;
                case TaskType.ProductUpload:
                    taskTypeName = "Product Upload";
                    break;
                case TaskType.CreatePublicUserReport:
                    taskTypeName = "Create Public User Report";
                    break;
                case TaskType.CreateSegmentRecipientsReport:
                    taskTypeName = "Create Segment Recipients Report";
                    break;
                case TaskType.CreateContentRating:
                    taskTypeName = "Create Content Rating";
                    break;
                case TaskType.CreateFixedGuidedBrowsePermutation:
                    taskTypeName = "Create Fixed Guided Browse Permutation";
                    break;
                case TaskType.ExecuteIntegrationServices:
                    taskTypeName = "Execute Integration Services";
                    break;
                case TaskType.UpdateSearchPerformanceStatistics:
                    taskTypeName = "Update Search Performance Statistics";
                    break;
                case TaskType.ToggleVendorAssociatedProductEnabledStatus:
                    // The label says "Products" in the plural, while the member name has
                    // "Product".
                    taskTypeName = "Toggle Vendor Associated Products Enabled Status";
                    break;
                case TaskType.ContentPageViewQueueConsumer:
                    taskTypeName = "Content Page View Queue Consumer";
                    break;
                case TaskType.PreBuildGuidedBrowse:
                    // "PreBuild" keeps the member's capital B without a space.
                    taskTypeName = "PreBuild Guided Browse";
                    break;
                case TaskType.SpiderPageViewQueueConsumer:
                    taskTypeName = "Spider Page View Queue Consumer";
                    break;
                case TaskType.SpiderAlert:
                    taskTypeName = "Spider Alert";
                    break;
                case TaskType.DisableCategoryHierarchy:
                    taskTypeName = "Disable Category Hierarchy";
                    break;
                case TaskType.CreateSearchOptionsReport:
                    taskTypeName = "Create Search Options Report";
                    break;
                case TaskType.AssociateProductsToGeneratedCategories:
                    taskTypeName = "Associate Products to Generated Categories";
                    break;
                case TaskType.GenarateProductReportForRalneren:
                    taskTypeName = "Genarate Product Report for Ralneren";
                    break;
                case TaskType.CleanupElasticSearchIndex:
                    taskTypeName = "Cleanup Elastic Search Index";
                    break;
                case TaskType.UpdateVendorProductRanks:
                    taskTypeName = "Update Vendor Product Ranks";
                    break;
                // The three archive-solution product tasks get short labels ("Archive Products
                // Task", "Product Sync Task", "Product Restore Task") that do not repeat their
                // member names. The article archive and restore tasks use spaced member names.
                case TaskType.ArchiveSolutionProductArchive:
                    taskTypeName = "Archive Products Task";
                    break;
                case TaskType.ArchiveSolutionProductSync:
                    taskTypeName = "Product Sync Task";
                    break;
                case TaskType.ProductChangeTracking:
                    taskTypeName = "Product Change Tracking";
                    break;
                case TaskType.ArticleChangeTracking:
                    taskTypeName = "Article Change Tracking";
                    break;
                case TaskType.ArticleArchive:
                    taskTypeName = "Article Archive";
                    break;
                case TaskType.ArchiveSolutionProductRestore:
                    taskTypeName = "Product Restore Task";
                    break;
                case TaskType.ArticleRestore:
                    taskTypeName = "Article Restore";
                    break;
                case TaskType.RapidMasterDataSync:
                    taskTypeName = "Rapid Master Data Sync";
                    break;
                case TaskType.RapidDataProcessor:
                    taskTypeName = "Rapid Data Processor";
                    break;
            }
            // Values without a case reach here with taskTypeName still empty.
            return taskTypeName;
        }

        public static string GetCampaignStatusName(CampaignStatus campaignStatus)
        {
            // Produces the strings that GetCampaignStatusByText parses. The ten texts in both
            // methods are identical, so a status shown from here converts back to the same value
            // there.
            string campaignStatusName = string.Empty;
            switch (campaignStatus)
            {
                case CampaignStatus.Approved:
                    campaignStatusName = "Approved";
                    break;
                case CampaignStatus.Canceled:
                    campaignStatusName = "Canceled";
                    break;
                case CampaignStatus.Created:
                    campaignStatusName = "Created";
                    break;
                case CampaignStatus.Deployed:
                    campaignStatusName = "Deployed";
                    break;
                case CampaignStatus.MaterialsReceived:
                    campaignStatusName = "Materials Received";
                    break;
                case CampaignStatus.PublishAndDeploy:
                    // The lower-case "and" here matches the "Publish and Deploy" case in
                    // GetCampaignStatusByText exactly. A change in either place alone breaks that
                    // conversion.
                    campaignStatusName = "Publish and Deploy";
                    break;
                case CampaignStatus.Scheduled:
                    campaignStatusName = "Scheduled";
                    break;
                case CampaignStatus.Suspended:
                    campaignStatusName = "Suspended";
                    break;
                case CampaignStatus.UpForReview:
                    campaignStatusName = "Up For Review";
                    break;
                case CampaignStatus.Archived:
                    campaignStatusName = "Archived";
                    break;
            }
            return campaignStatusName;
        }

        public static string GetCampaignRecipientStatusName(CampaignRecipientStatus campaignRecipientStatus)
        {
            // Maps recipient states to labels. Unlisted values return "".
            string campaignRecipientStatusName = string.Empty;
            switch (campaignRecipientStatus)
            {
                case CampaignRecipientStatus.Clicked:
                    campaignRecipientStatusName = "Clicked";
                    break;
                case CampaignRecipientStatus.HardBounced:
                    campaignRecipientStatusName = "Hard Bounced";
                    break;
                case CampaignRecipientStatus.Opened:
                    campaignRecipientStatusName = "Opened";
                    break;
                case CampaignRecipientStatus.Received:
                    campaignRecipientStatusName = "Recieved";
                    break;
                case CampaignRecipientStatus.Sent:
                    // Sent is labelled "No Action" rather than "Sent", so the text shown for this
                    // state does not name the member.
                    campaignRecipientStatusName = "No Action";
                    break;
                case CampaignRecipientStatus.SoftBounced:
                    campaignRecipientStatusName = "Soft Bounced";
                    break;
                case CampaignRecipientStatus.Unsubscribed:
                    campaignRecipientStatusName = "Unsubscribed";
                    break;
            }
            return campaignRecipientStatusName;
        }

        public static string GetEmailProviderName(EmailProvider emailProvider)
        {
            // Provider names are returned without spaces, exactly as the member names read, unlike
            // most labels in this class.
            string emailProviderName = string.Empty;
            switch (emailProvider)
            {
                case EmailProvider.MailChimp:
                    emailProviderName = "MailChimp";
                    break;
                case EmailProvider.CampaignMonitor:
                    emailProviderName = "CampaignMonitor";
                    break;
            }
            return emailProviderName;
        }

        public static string GetRank(Rank rank)
        {
            // Gives spaced labels for the four ranks. GetRankDisplayName near the end gives
            // site-specific text for the two featured ranks instead.
            string rankName = string.Empty;
            switch (rank)
            {
                case Rank.FeaturedPlus:
                    rankName = "Featured Plus";
                    break;
                case Rank.Featured:
                    rankName = "Featured";
                    break;
                case Rank.Minimized:
                    rankName = "Minimized";
                    break;
                case Rank.Standard:
                    rankName = "Standard";
                    break;
            }
            return rankName;
        }
        /// <summary>
        /// Parses the member-name spelling, not the label GetRank returns: "FeaturedPlus" matches,
        /// "Featured Plus" does not. Example: GetRanks(GetRank(Rank.FeaturedPlus)) passes "Featured
        /// Plus", matches no case and returns default(Rank). "Featured", "Minimized" and "Standard"
        /// do round-trip, because their label and member name are the same.
        /// </summary>
        public static Rank GetRanks(string name)
        {
            // Starts at default(Rank), the enum's zero value. Unknown, null or differently cased
            // names return that value instead of throwing.
            Rank ranks = default(Rank);
            switch (name)
            {
                case "FeaturedPlus":
                    ranks = Rank.FeaturedPlus;
                    break;
                case "Featured":
                    ranks = Rank.Featured;
                    break;
                case "Minimized":
                    ranks = Rank.Minimized;
                    break;
                case "Standard":
                    ranks = Rank.Standard;
                    break;
            }
            return ranks;
        }

        public static string GetThumbImagesSize(ThumbImagesSize size)
        {
            // Returns plain labels for image sizes. GetImageSizeExtensionName below builds the
            // same labels with the size text from the media service appended.
            string sizeName = string.Empty;
            switch (size)
            {
                case ThumbImagesSize.ExtraLargeImage:
                    sizeName = "Extra Large Image";
                    break;
                case ThumbImagesSize.FeaturedImage:
                    sizeName = "Featured Image";
                    break;
                case ThumbImagesSize.MicroImage:
                    sizeName = "Micro Image";
                    break;
                case ThumbImagesSize.ThumbnailImage:
                    sizeName = "Thumbnail Image";
                    break;
                case ThumbImagesSize.AuthorMicroImage:
                    sizeName = "Author Micro Image";
                    break;
                case ThumbImagesSize.HeroImage:
                    sizeName = "Hero Image";
                    break;
                // None has its own case here, so it returns "None" rather than "".
                case ThumbImagesSize.None:
                    sizeName = "None";
                    break;
            }
            return sizeName;
        }

        public static string GetMultimediaTypeName(MultimediaType multimediaType)
        {
            // Only Image and Video have labels. Other values return "".
            string multimediaTypeName = string.Empty;
            switch (multimediaType)
            {
                case MultimediaType.Image:
                    multimediaTypeName = "Image";
                    break;
                case MultimediaType.Video:
                    multimediaTypeName = "Video";
                    break;
            }
            return multimediaTypeName;
        }

        public static string GetLinkTypeName(LinkType linkType)
        {
            // Maps link types to labels. Unlisted values return "".
            string linkTypeName = string.Empty;
            switch (linkType)
            {
                case LinkType.None:
                    linkTypeName = "None";
                    break;
                case LinkType.Blank:
                    linkTypeName = "Same Window";
                    break;
                case LinkType.Popup:
                    linkTypeName = "Popup Window";
                    break;
            }
            return linkTypeName;
        }

        public static string GetImageSizeExtensionName(ThumbImagesSize thumbImagesSize)
        {
            // A MediaService is created through ServiceFactory on every call, before the switch.
            // This includes None, which never uses it.
            MediaService mediaService = ServiceFactory.CreateService<MediaService>();

            // Each sized case joins the plain label, the literal "- " and whatever
            // GetImageSizeString returns for that same size. Example: ThumbnailImage gives
            // "Thumbnail Image- " followed by the service's text for ThumbnailImage. An unlisted
            // value returns "".
            string imageSizeName = string.Empty;
            switch (thumbImagesSize)
            {
                case ThumbImagesSize.None:
                    // None gets no suffix and makes no service call, so its text matches
                    // GetThumbImagesSize.
                    imageSizeName = "None";
                    break;
                case ThumbImagesSize.ExtraLargeImage:
                    imageSizeName = "Extra Large Image- " + mediaService.GetImageSizeString(ThumbImagesSize.ExtraLargeImage);
                    break;
                case ThumbImagesSize.FeaturedImage:
                    imageSizeName = "Featured Image- " + mediaService.GetImageSizeString(ThumbImagesSize.FeaturedImage);
                    break;
                case ThumbImagesSize.ThumbnailImage:
                    imageSizeName = "Thumbnail Image- " + mediaService.GetImageSizeString(ThumbImagesSize.ThumbnailImage);
                    break;
                case ThumbImagesSize.MicroImage:
                    imageSizeName = "Micro Image- " + mediaService.GetImageSizeString(ThumbImagesSize.MicroImage);
                    break;
                case ThumbImagesSize.AuthorMicroImage:
                    imageSizeName = "Author Micro Image- " + mediaService.GetImageSizeString(ThumbImagesSize.AuthorMicroImage);
                    break;
                case ThumbImagesSize.HeroImage:
                    imageSizeName = "Hero Image- " + mediaService.GetImageSizeString(ThumbImagesSize.HeroImage);
                    break;
            }
            return imageSizeName;
        }

        public static string GetRegionTypeName(RegionType regionType)
        {
            // Maps region types to labels. None has its own case, and unlisted values return "".
            string regionTypeName = string.Empty;
            switch (regionType)
            {
                case RegionType.None:
                    regionTypeName = "None";
                    break;
                case RegionType.State:
                    regionTypeName = "State";
                    break;
                case RegionType.Country:
                    regionTypeName = "Country";
                    break;
            }
            return regionTypeName;
        }

        public static string GetSegmentTypeName(SegmentType segmentType)
        {
            // Maps the three segment types to labels that equal their member names. Other values
            // return "".
            string segmentTypeName = string.Empty;
            switch (segmentType)
            {
                case SegmentType.Exclusion:
                    segmentTypeName = "Exclusion";
                    break;
                case SegmentType.Expression:
                    segmentTypeName = "Expression";
                    break;
                case SegmentType.Inclusion:
                    segmentTypeName = "Inclusion";
                    break;
            }
            return segmentTypeName;
        }

        public static string GetSegmentFieldTypeName(SegmentFieldType segmentFieldType)
        {
            // Maps segment field types to labels that equal their member names. Unlisted values
            // return "".
            string segmentFieldTypeName = string.Empty;
            switch (segmentFieldType)
            {
                case SegmentFieldType.Custom:
                    segmentFieldTypeName = "Custom";
                    break;
                case SegmentFieldType.Region:
                    segmentFieldTypeName = "Region";
                    break;
                case SegmentFieldType.Static:
                    segmentFieldTypeName = "Static";
                    break;
            }
            return segmentFieldTypeName;
        }

        public static string GetSegmentOperatorName(SegmentOperator segmentOperator)
        {
            // Equal reads "Equals". The four negated operators are written as "Doesn't ..." with
            // an apostrophe, in place of the member's "Not" prefix.
            string segmentOperatorName = string.Empty;
            switch (segmentOperator)
            {
                case SegmentOperator.BeginsWith:
                    segmentOperatorName = "Begins With";
                    break;
                case SegmentOperator.Contains:
                    segmentOperatorName = "Contains";
                    break;
                case SegmentOperator.Equal:
                    segmentOperatorName = "Equals";
                    break;
                case SegmentOperator.EndsWith:
                    segmentOperatorName = "Ends With";
                    break;
                case SegmentOperator.NotBeginsWith:
                    segmentOperatorName = "Doesn't Begin With";
                    break;
                case SegmentOperator.NotContains:
                    segmentOperatorName = "Doesn't Contain";
                    break;
                case SegmentOperator.NotEqual:
                    segmentOperatorName = "Doesn't Equal";
                    break;
                case SegmentOperator.NotEndsWith:
                    segmentOperatorName = "Doesn't End With";
                    break;
            }
            return segmentOperatorName;
        }

        public static string GetTableColumnNameByPredefinedFieldType(PredefinedFieldType predefinedFieldType)
        {
            // Unlike the label methods, this returns storage column names in lower snake case
            // rather than display text. An unlisted field type returns "".
            string tableColumnName = string.Empty;
            switch (predefinedFieldType)
            {
                case PredefinedFieldType.Address1:
                    tableColumnName = "address_line1";
                    break;
                case PredefinedFieldType.Address2:
                    tableColumnName = "address_line2";
                    break;
                case PredefinedFieldType.City:
                    tableColumnName = "city";
                    break;
                case PredefinedFieldType.Company:
                    tableColumnName = "company";
                    break;
                case PredefinedFieldType.FirstName:
                    tableColumnName = "first_name";
                    break;
                case PredefinedFieldType.LastName:
                    tableColumnName = "last_name";
                    break;
                case PredefinedFieldType.Phone:
                    tableColumnName = "phone_number";
                    break;
                case PredefinedFieldType.PostalCode:
                    tableColumnName = "postal_code";
                    break;
                case PredefinedFieldType.Salutation:
                    tableColumnName = "salutation";
                    break;
                case PredefinedFieldType.Email:
                    tableColumnName = "email";
                    break;
                case PredefinedFieldType.Country:
                    // Country maps to "country_id", the only name in this switch with an "_id"
                    // suffix. The other fields map to names that read as the field itself.
                    tableColumnName = "country_id";
                    break;
            }
            return tableColumnName;
        }

        public static string GetTimePeriod(TimePeriod timePeriod)
        {
            // Each case returns directly instead of assigning a variable, so no empty-string
            // fallback applies here.
            switch (timePeriod)
            {
                case TimePeriod.None:
                    return "None";
                case TimePeriod.LastMinute:
                    return "Last Minute";
                case TimePeriod.LastHour:
                    return "Last Hour";
                case TimePeriod.LastTwelveHours:
                    // The labels use digits for 12 hours and 3 weeks, but LastThreeMonths is
                    // spelled "Three".
                    return "Last 12 Hours";
                case TimePeriod.LastDay:
                    return "Last Day";
                case TimePeriod.LastWeek:
                    return "Last Week";
                case TimePeriod.LastThreeWeeks:
                    return "Last 3 Weeks";
                case TimePeriod.LastMonth:
                    return "Last Month";
                case TimePeriod.LastThreeMonths:
                    return "Last Three Months";
                // Unlisted values return "None", the same text as TimePeriod.None. The label alone
                // does not tell the two apart.
                default:
                    return "None";
            }
        }

        public static string GetPageCategoryName(PageCategory pageCategory)
        {
            // Maps page categories to spaced labels. Unlisted values return "".
            string pageCategoryName = string.Empty;
            switch (pageCategory)
            {
                case PageCategory.BranchCategory:
                    pageCategoryName = "Branch Category";
                    break;
                case PageCategory.LeafCategory:
                    pageCategoryName = "Leaf Category";
                    break;
                case PageCategory.TrunkCategory:
                    pageCategoryName = "Trunk Category";
                    break;
                case PageCategory.MetadataPages:
                    pageCategoryName = "Metadata Pages";
                    break;
            }
            return pageCategoryName;
        }

        public static string GetGuidedBrowseStartingMethodName(GuidedBrowseStartingMethod startingMethod)
        {
            // Maps the two starting methods to spaced labels. Any other value returns "".
            string startingMethodName = string.Empty;
            switch (startingMethod)
            {
                case GuidedBrowseStartingMethod.AlphabeticalIndex:
                    startingMethodName = "Alphabetical Index";
                    break;
                case GuidedBrowseStartingMethod.SearchOptionList:
                    startingMethodName = "Search Option List";
                    break;
            }
            return startingMethodName;
        }

        public static string GetTaskEmailNotificationSetting(TaskEmailNotificationSetting emailNotificationSetting)
        {
            // Each combined setting, such as SuccessFailureAndWarning, is its own case with its
            // own label rather than text joined from the single ones. Unlisted values return "".
            string emailNotificationText = string.Empty;
            switch (emailNotificationSetting)
            {
                case TaskEmailNotificationSetting.Failure:
                    emailNotificationText = "Failure";
                    break;
                case TaskEmailNotificationSetting.FailureAndWarning:
                    emailNotificationText = "Failure And Warning";
                    break;
                case TaskEmailNotificationSetting.Success:
                    emailNotificationText = "Success";
                    break;
                case TaskEmailNotificationSetting.SuccessAndFailure:
                    emailNotificationText = "Success And Failure";
                    break;
                case TaskEmailNotificationSetting.SuccessAndWarning:
                    emailNotificationText = "Success And Warning";
                    break;
                case TaskEmailNotificationSetting.SuccessFailureAndWarning:
                    emailNotificationText = "Success, Failure And Warning";
                    break;
                case TaskEmailNotificationSetting.Warning:
                    emailNotificationText = "Warning";
                    break;
            }
            return emailNotificationText;
        }

        /// <summary>
        /// Get Product Sorting Parameter Name By ID
        /// </summary>
        public static string GetProductListSortingParameters(ProductSort productSort)
        {
            // Declared without a value. The default branch must assign it so that it is definitely
            // assigned before the return; it also gives any unlisted sort the text "None".
            string productSortName;
            switch (productSort)
            {
                case ProductSort.DateCreated:
                    productSortName = "Date Created";
                    break;
                case ProductSort.NumberOfViewsAll:
                    productSortName = "Number of Views All";
                    break;
                case ProductSort.NumberOfViewsForWeek:
                    productSortName = "Number of Views for Week";
                    break;
                // GetProductListSortingParameterId has no case for "None", so this fallback text
                // converts to 0 there.
                default:
                    productSortName = "None";
                    break;
            }
            return productSortName;
        }

        /// <summary>
        /// Get Product Sorting Parameter ID By Name
        /// </summary>
        public static int GetProductListSortingParameterId(string productSortingParameterName)
        {
            // Exact, case-sensitive match against the three labels above. Example: "Date Created"
            // returns (int)ProductSort.DateCreated, and "None" or null returns 0.
            switch (productSortingParameterName)
            {
                case "Date Created":
                    return (int)ProductSort.DateCreated;
                case "Number of Views All":
                    return (int)ProductSort.NumberOfViewsAll;
                case "Number of Views for Week":
                    return (int)ProductSort.NumberOfViewsForWeek;
                default:
                    return 0;
            }

        }


        /// <summary>
        /// Get custom property data type value.
        /// </summary>
        public static string GetCustomPropertyDataType(CustomPropertyDataType dataType)
        {
            // Three data types map to the strings typeof(string).FullName,
            // typeof(DateTime).FullName and typeof(int).FullName produce. Rating returns the bare
            // word "Rating", which is not such a name. An unlisted value returns "".
            string customPropertyDataTypeName = string.Empty;
            switch (dataType)
            {
                case CustomPropertyDataType.Text:
                    customPropertyDataTypeName = "System.String";
                    break;
                case CustomPropertyDataType.Date:
                    customPropertyDataTypeName = "System.DateTime";
                    break;
                case CustomPropertyDataType.Number:
                    // Number maps to the 32-bit integer type name, not to a decimal or
                    // floating-point one.
                    customPropertyDataTypeName = "System.Int32";
                    break;
                case CustomPropertyDataType.Rating:
                    customPropertyDataTypeName = "Rating";
                    break;
            }
            return customPropertyDataTypeName;
        }

        /// <summary>
        /// Gets user-friendly article gallery type display name
        /// </summary>
        public static string GetFriendlyArticleMultimediaGalleryTypeName(ArticleMultimediaGalleryType articleGalleryType)
        {
            // Maps the two gallery types to spaced labels. Other values return "".
            string name = string.Empty;
            switch (articleGalleryType)
            {
                case ArticleMultimediaGalleryType.ProductMultimediaGallery:
                    name = "Product Multimedia Gallery";
                    break;
                case ArticleMultimediaGalleryType.ReviewImageGallery:
                    name = "Review Image Gallery";
                    break;
            }
            return name;
        }


        /// <summary>
        /// Gets friendly Review List Display Setting value
        /// </summary>
        public static string ReviewListDisplaySettings(ReviewListDisplaySetting setting)
        {
            // Several members get labels that describe more than their names. Rating becomes
            // "Overall Rating and Write a Review Link", and the two combined members list their
            // parts. Unlisted values return "".
            string settingText = string.Empty;
            switch (setting)
            {
                case ReviewListDisplaySetting.Title:
                    settingText = "Title";
                    break;
                case ReviewListDisplaySetting.Synopsis:
                    settingText = "Synopsis";
                    break;
                case ReviewListDisplaySetting.Rating:
                    settingText = "Overall Rating and Write a Review Link";
                    break;
                case ReviewListDisplaySetting.Image:
                    settingText = "Image";
                    break;
                case ReviewListDisplaySetting.RelatedProduct:
                    settingText = "Related Product";
                    break;
                case ReviewListDisplaySetting.RelatedVendor:
                    settingText = "Related Vendor";
                    break;
                case ReviewListDisplaySetting.ReviewAuthor:
                    settingText = "Review Author";
                    break;
                case ReviewListDisplaySetting.ReviewDate:
                    settingText = "Review Date";
                    break;
                case ReviewListDisplaySetting.TitleAuthorDateSynopsisCombined:
                    settingText = "Title, Author, Review Date, Synopsis Combined";
                    break;
                case ReviewListDisplaySetting.AuthorPositionOrganizationCombined:
                    // The label uses "&" rather than "and", so any code that matches this text
                    // exactly needs the ampersand.
                    settingText = "Author Position & Organization";
                    break;
            }
            return settingText;
        }

        /// <summary>
        /// Gets friendly display text for the product row status
        /// </summary>
        public static string GetProductRowStatusName(RowStatus status)
        {
            // Row status labels match their member names. The explicit empty default leaves "" for
            // any other value.
            string settingText = string.Empty;
            switch (status)
            {
                case RowStatus.Insert:
                    settingText = "Insert";
                    break;
                case RowStatus.Modify:
                    settingText = "Modify";
                    break;
                case RowStatus.Exception:
                    settingText = "Exception";
                    break;
                default:
                    break;
            }
            return settingText;
        }


        /// <summary>
        /// Gets friendly display text of application type
        /// </summary>
        public static string GetApplicationTypeName(ApplicationType applicationType)
        {
            // Admin and Public return their member names. The empty default gives "" for anything
            // else.
            string applicationTypeStr = string.Empty;
            switch (applicationType)
            {
                case ApplicationType.Admin:
                    applicationTypeStr = "Admin";
                    break;
                case ApplicationType.Public:
                    applicationTypeStr = "Public";
                    break;
                default:
                    break;
            }
            return applicationTypeStr;
        }

        /// <summary>
        /// Gets friendly display text of message type
        /// </summary>
        public static string GetMessageTypeName(MessageType messageType)
        {
            // ScheduledMaintenance and VersionUpgrade gain spaces, while Custom is unchanged.
            // Other values return "".
            string messageTypeStr = string.Empty;
            switch (messageType)
            {
                case MessageType.Custom:
                    messageTypeStr = "Custom";
                    break;
                case MessageType.ScheduledMaintenance:
                    messageTypeStr = "Scheduled Maintenance";
                    break;
                case MessageType.VersionUpgrade:
                    messageTypeStr = "Version Upgrade";
                    break;
                default:
                    break;
            }
            return messageTypeStr;
        }

        /// <summary>
        /// Gets friendly display text of review status
        /// </summary>
        public static string GetReviewStatusDisplayText(ReviewStatus reviewStatus)
        {
            // FurtherEditsNeeded is the only multi-word status and gains spaces. Unlisted statuses
            // return "".
            string reviewStatusText = string.Empty;
            switch (reviewStatus)
            {
                case ReviewStatus.Accepted:
                    reviewStatusText = "Accepted";
                    break;
                case ReviewStatus.FurtherEditsNeeded:
                    reviewStatusText = "Further Edits Needed";
                    break;
                case ReviewStatus.Rejected:
                    reviewStatusText = "Rejected";
                    break;
                case ReviewStatus.Payment:
                    reviewStatusText = "Payment";
                    break;
                case ReviewStatus.Closed:
                    reviewStatusText = "Closed";
                    break;
            }
            return reviewStatusText;
        }

        /// <summary>
        /// Get friendly name for search provider
        /// </summary>
        public static string GetUserFriendlyDisplayNameForSearchProviderType(SearchProviderType searchProviderType)
        {
            // Gives spaced names for the two search providers, and "" for any other value.
            string searchProviderName = string.Empty;
            switch (searchProviderType)
            {
                case SearchProviderType.ElasticSearch:
                    searchProviderName = "Elastic Search";
                    break;
                case SearchProviderType.FulltextSearch:
                    searchProviderName = "Full Text Search";
                    break;
                default:
                    break;
            }
            return searchProviderName;
        }

        /// <summary>
        /// Gets friendly display name for enum
        /// </summary>
        public static string GetVendorProfileDisplaySettingText(VendorProfileDisplaySettings setting)
        {
            // Several labels differ from their member names. Article becomes "Premium Article",
            // SearchResults becomes "Search and Search Results" and VendorReviews becomes "User
            // Reviews". Unlisted values return "".
            string settingText = string.Empty;
            switch (setting)
            {

                case VendorProfileDisplaySettings.AllContactInfo:
                    settingText = "All Contact Information";
                    break;
                case VendorProfileDisplaySettings.Article:
                    settingText = "Premium Article";
                    break;
                case VendorProfileDisplaySettings.LeadForm:
                    settingText = "Lead Form";
                    break;
                case VendorProfileDisplaySettings.LocalizedContactInfo:
                    settingText = "Localized Contact Information";
                    break;
                case VendorProfileDisplaySettings.ProductCategories:
                    settingText = "Product Categories";
                    break;
                case VendorProfileDisplaySettings.SearchResults:
                    settingText = "Search and Search Results";
                    break;
                case VendorProfileDisplaySettings.Specifications:
                    settingText = "Specifications";
                    break;
                case VendorProfileDisplaySettings.Summary:
                    settingText = "Summary";
                    break;
                case VendorProfileDisplaySettings.TopContent:
                    settingText = "Top Content";
                    break;
                case VendorProfileDisplaySettings.AllProductCategories:
                    settingText = "All Product Categories";
                    break;
                case VendorProfileDisplaySettings.VendorReviews:
                    settingText = "User Reviews";
                    break;
            }
            return settingText;
        }

        public static string GetForumThreadDisplaySettingText(ForumThreadDisplaySetting displaySetting)
        {
            // TotalPosts is shown as "Total Number of Posts". GetForumThreadSortingPropertyText
            // gives the same text for its TotalPosts member.
            string displaySettingText = string.Empty;
            switch (displaySetting)
            {
                case ForumThreadDisplaySetting.Author:
                    displaySettingText = "Author";
                    break;
                case ForumThreadDisplaySetting.LatestPostDate:
                    displaySettingText = "Latest Post Date";
                    break;
                case ForumThreadDisplaySetting.None:
                    displaySettingText = "None";
                    break;
                case ForumThreadDisplaySetting.TotalPosts:
                    displaySettingText = "Total Number of Posts";
                    break;
                case ForumThreadDisplaySetting.Title:
                    displaySettingText = "Title";
                    break;
            }
            return displaySettingText;
        }

        /// <summary>
        /// Gets friendly display name for enum
        /// </summary>
        public static string GetForumThreadSortingPropertyText(ForumThreadSortingProperty sortingProperty)
        {
            // These labels match GetForumThreadDisplaySettingText member for member, so a sort
            // property and a display setting of the same name show identical text.
            string sortingPropertyText = string.Empty;
            switch (sortingProperty)
            {
                case ForumThreadSortingProperty.Author:
                    sortingPropertyText = "Author";
                    break;
                case ForumThreadSortingProperty.LatestPostDate:
                    sortingPropertyText = "Latest Post Date";
                    break;
                case ForumThreadSortingProperty.None:
                    sortingPropertyText = "None";
                    break;
                case ForumThreadSortingProperty.Title:
                    sortingPropertyText = "Title";
                    break;
                case ForumThreadSortingProperty.TotalPosts:
                    sortingPropertyText = "Total Number of Posts";
                    break;
            }
            return sortingPropertyText;
        }

        /// <summary>
        /// Gets the display name based of the siteId for Featured and Featured Plus
        ///  ranks
        /// </summary>  
        public static string  GetRankDisplayName(Rank rank, int siteId)
        {
            // name starts as null, but every branch, the default included, assigns it. The result
            // is whatever the DisplayName extension returns.
            string name = null;
            switch (rank)
            {
                case Rank.Featured:
                    name = rank.DisplayName(ParameterType.FeaturedDisplayText, siteId);
                    break;
                case Rank.FeaturedPlus:
                    name = rank.DisplayName(ParameterType.FeaturedPlusDisplayText, siteId);
                    break;
                default:
                    // Ranks other than Featured and FeaturedPlus pass ParameterType.None with site
                    // 0, so siteId has no effect on their text.
                    name = rank.DisplayName(ParameterType.None, 0);
                    break;   
            }

            return name;
            
        }
    }

}
