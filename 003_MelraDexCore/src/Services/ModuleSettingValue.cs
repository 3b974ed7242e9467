/*
 * Holds string constants for settings and scheduled tasks: fixed values that module settings use,
 * the names under which tasks keep their parameters, a few date and time patterns, and spider
 * setting keys. Every member is a public const, so the compiler copies each value into the code
 * that uses it, and a changed value reaches other assemblies only once they are rebuilt. What
 * counts is the string value, not the member name, and several values differ from their names in
 * letter case.
 */
namespace MelraDex.Core.Services
{
    /// <summary>
    /// Fixed setting values, all strings, so a value that looks numeric, such as LinkOnTopOfPage,
    /// is the text "0" and not the number 0.
    /// </summary>
    public static class ModuleSettingValue
    {
        /// <summary>
        /// Plain string equality in C# is ordinal and case-sensitive, so "required" would not equal
        /// Required.
        /// </summary>
        public const string Required = "Required";
        public const string Hidden = "Hidden";
        /// <summary>
        /// Fifteen field names joined by commas: splitting on ',' gives Site Specific Questions
        /// first and Fax last, so no name may contain a comma itself. The compiler folds the +
        /// joins of literals, which keeps this a valid const, and each piece must keep its trailing
        /// comma or two names run together, as in "First NameLast Name".
        /// </summary>
        public const string LeadFormDefaultFieldOrder = "Site Specific Questions,Category Specific Questions,Salutation,First Name," +
            "Last Name,Email Address,Address Line1,Address Line2,City,State/Province,Zip/Postal Code,Country,Institution,Phone," +
            "Fax";
        /// <summary>
        /// These two values match the first two names in LeadFormDefaultFieldOrder, so changing one
        /// without the other breaks the match.
        /// </summary>
        public const string LeadFormSiteSpecificQuestions = "Site Specific Questions";
        public const string LeadFormCategorySpecificQuestions = "Category Specific Questions";
        /// <summary>
        /// "True" and "False" are the strings bool.ToString() produces in .NET, so a bool written
        /// out that way equals one of these.
        /// </summary>
        public const string True = "True";
        public const string False = "False";
        public const string Automatic = "Automatic";
        public const string Manual = "Manual";
        public const string Randomized = "Randomized";
        public const string OneColumn = "One Column";
        public const string TwoColumns = "Two Columns";
        public const string Ascending = "Ascending";
        public const string Descending = "Descending";
        public const string ShowMoreVersionsText = "Show More Versions";
        /// <summary>
        /// Three positions given as the digit strings "0", "1" and "2"; a stored int must be turned
        /// into text, or these parsed, before the two can be compared.
        /// </summary>
        public const string LinkOnTopOfPage = "0";
        public const string LinkOnBottomOfPage = "1";
        public const string ForEachItem = "2";
        public const string BeTheFirstToWriteAReivewText = "Be The First To Write A Reivew";
        public const string WriteAReviewText = "Write A Review";
    }

    /// <summary>
    /// Mostly key names that scheduled task settings are stored under, plus three format patterns
    /// and one relative path.
    /// </summary>
    public static class SchedulerKeys
    {  
        public const string TaskSiteId = "TaskSiteId";
        /// <summary>
        /// Daily and weekly triggers each have a start time, the daily one adds a start date and a
        /// perform flag, the weekly one a day of the week, and hourly and minutely triggers have
        /// only an interval.
        /// </summary>
        public const string DailyTriggerStartTime = "DailyTriggerStartTime";
        public const string DailyTriggerStartDate = "DailyTriggerStartDate";
        public const string DailyTriggerPerformTask = "DailyTriggerPerformTask";
        public const string UpdateFullTextCatalogTaskBatchSize = "UpdateFullTextCatalogTaskBatchSize";
        public const string WeeklyTriggerStartTime = "WeeklyTriggerStartTime";
        public const string WeeklyTriggerDayOfWeek = "WeeklyTriggerDayOfWeek";
        /// <summary>
        /// The value spells ReCreate with a capital C while the member says Recreate, and the same
        /// holds for RecreateCategoryProductCountTaskBatchSize; a case-sensitive lookup needs the
        /// value as written.
        /// </summary>
        public const string RecreateFullTextCatalogTaskBatchSize = "ReCreateFullTextCatalogTaskBatchSize";
        public const string HourlyTriggerTimeInterval = "HourlyTriggerTimeInterval";
        public const string MinutelyTriggerTimeInterval = "MinutelyTriggerTimeInterval";
        public const string RecreateCategoryProductCountTaskBatchSize = "ReCreateCategoryProductCountTaskBatchSize";
        public const string UpdateCategoryProductCountTaskBatchSize = "UpdateCategoryProductCountTaskBatchSize";
        /// <summary>
        /// The value spells Sitemap in lower case, as do the batch size and URLs-per-file keys,
        /// while the change frequency and compression keys keep SiteMap.
        /// </summary>
        public const string CreateSiteMapDestinationFolder = "CreateSitemapDestinationFolder";
        public const string CreateSiteMapChangeFrequency = "CreateSiteMapChangeFrequency";
        public const string CreateSiteMapTaskBatchSize = "CreateSitemapTaskBatchSize";
        public const string CreateSiteMapTaskUrlsPerFile = "CreateSitemapTaskUrlsPerFile";
        public const string CreateSiteMapCompressionOn = "CreateSiteMapCompressionOn";
        public const string ManageCampaignsTaskBatchSize = "ManageCampaignsTaskBatchSize";
        public const string ManageCampaignsTaskTimeForDeployment = "ManageCampaignsTaskTimeForDeployment";
        public const string ManageCampaignsTaskDeploymentWaitPeriod = "ManageCampaignsTaskDeploymentWaitPeriod";
        public const string ManageCampaignsTaskSyncStartTimeGap = "ManageCampaignsTaskSyncStartTimeGap";
        public const string OnetimeTriggerStartDateTime = "OnetimeTriggerStartDateTime";
        public const string DeployCampaignTaskCampaignId = "DeployCampaignTaskCampaignId";
        public const string SynchronizeUserDataTaskBatchSize = "SynchronizeUserDataTaskBatchSize";   
        /// <summary>
        /// A pattern, not a key: two-digit month, two-digit day, four-digit year, HH for a 24-hour
        /// hour, then minutes, seconds and tt for the AM/PM designator; exact parsing with it needs
        /// input in exactly this shape.
        /// </summary>
        public const string OnetimeTriggerDateTimeFormat = "MM/dd/yyyy HH:mm:ss tt";
        /// <summary>
        /// Date only, month first; in a .NET custom format '/' stands for the date separator of the
        /// culture in use.
        /// </summary>
        public const string DailyTriggerDateTimeFormat = "MM/dd/yyyy";
        /// <summary>
        /// The @ keeps the backslash, which marks the colon as literal text in a .NET format
        /// string, giving hours and minutes such as 09:30.
        /// </summary>
        public const string DailyTriggerTimeFormat = @"hh\:mm";
        /// <summary>
        /// TaskBatchSize, and ThreadSize further down, are general keys separate from task-prefixed
        /// ones such as ArchiveProductTaskBatchSize, so a value stored under one is not found under
        /// the other.
        /// </summary>
        public const string TaskBatchSize = "TaskBatchSize";
        public const string RetrieveCampaignStatisticsTaskDaysOfInterest = "RetrieveCampaignStatisticsTaskDaysOfInterest";
        public const string SynchronizeIncrementalUserDataTaskStartDateTime = "SynchronizeIncrementalUserDataTaskStartDateTime";
        public const string BulkEmailTypeId = "BulkEmailTypeId";
        public const string UserReportDownloadPath = "UserReportDownloadPath";
        public const string LogEntryDaysOfInterest = "LogEntryDaysOfInterest";
        public const string TaskHistoryRecordsOfInterest = "TaskHistoryRecordsOfInterest";
        public const string ExcelFormat = "ExcelFormat";
        public const string DailyRegisteredUserListEmailSubject = "DailyRegisteredUserListEmailSubject";
        public const string DailyRegisteredUserListEmailRecipients = "DailyRegisteredUserListEmailRecipients";
        /// <summary>
        /// The value ends in upper-case XML while the member ends in Xml.
        /// </summary>
        public const string DailyRegisteredUserListGroupingXml = "DailyRegisteredUserListGroupingXML";
        public const string DailyRegisteredUserListDaysOfInterest = "DailyRegisteredUserListDaysOfInterest";
        /// <summary>
        /// Search index keys come in three groups, bulk update, recreate and single update, each
        /// with its own batch size and server node keys, so a setting in one group does not apply
        /// to another.
        /// </summary>
        public const string BulkUpdateElasticSearchIndexTaskBatchSize = "BulkUpdateElasticSearchIndexTaskBatchSize";
        public const string BulkUpdateElasticSearchIndexTaskServerNode = "BulkUpdateElasticSearchIndexTaskServerNode";
        public const string BulkUpdateSearchIndexTaskUpdateModifiedProducts = "BulkUpdateSearchIndexTaskUpdateModifiedProducts";
        public const string BulkUpdateSearchIndexTaskUpdateModifiedCategories = "BulkUpdateSearchIndexTaskUpdateModifiedCategories";
        public const string BulkUpdateSearchIndexTaskUpdateModifiedVendors = "BulkUpdateSearchIndexTaskUpdateModifiedVendors";
        public const string BulkUpdateSearchIndexTaskUpdateModifiedSpecifications = "BulkUpdateSearchIndexTaskUpdateModifiedSpecifications";
        public const string BulkUpdateSearchIndexTaskUpdateModifiedSearchOptions = "BulkUpdateSearchIndexTaskUpdateModifiedSearchOptions";
        public const string BulkUpdateSearchIndexTaskUpdateModifiedCategoryVendors = "BulkUpdateSearchIndexTaskUpdateModifiedCategoryVendors";
        public const string RecreateElasticSearchIndexTaskBatchSize = "RecreateElasticSearchIndexTaskBatchSize";
        public const string RecreateElasticSearchIndexTaskServerNode = "RecreateElasticSearchIndexTaskServerNode";
        public const string RecreateElasticSearchIndexTaskThreadSize = "RecreateElasticSearchIndexTaskThreadSize";
        public const string RecreateElasticSearchIndexUpdateIndexedContentTable = "RecreateElasticSearchIndexUpdateIndexedContentTable";       
        public const string UpdateProductCompletenessTaskBatchSize = "UpdateProductCompletenessTaskBatchSize";
        public const string AssociateProductToSubcategoryTaskBatchSize = "AssociateProductToSubcategoryTaskBatchSize";        
        public const string IncludeSearchCategories = "IncludeSearchCategories";
        public const string ArticleToArticleSourceArticleTypeId = "ArticleToArticleSourceArticleTypeId";
        public const string ArticleToArticleTargetedArticleTypeId = "ArticleToArticleTargetedArticleTypeId";
        public const string ArticleToArticleNodeScore = "ArticleToArticleNodeScore";
        public const string AssociateArticleToArticleTaskBatchSize = "AssociateArticleToArticleTaskBatchSize";
        /// <summary>
        /// The value writes DownLoad with a capital L.
        /// </summary>
        public const string ProductTemplateExcelDownloadPath = "ProductTemplateExcelDownLoadPath";
        public const string UpdateElasticSearchIndexTaskBatchSize = "UpdateElasticSearchIndexTaskBatchSize";
        public const string UpdateElasticSearchIndexTaskServerNode = "UpdateElasticSearchIndexTaskServerNode";
        public const string AssociateVendorAllProductsToArticleTaskBatchSize = "AssociateVendorAllProductsToArticleTaskBatchSize";
        /// <summary>
        /// The value begins Updateproduct with a lower-case p, as does the value of
        /// UpdateProductDisplayStatusTaskTimeInterval further down, though that member's name has a
        /// capital P.
        /// </summary>
        public const string UpdateproductDisplayStatusTaskBatchSize = "UpdateproductDisplayStatusTaskBatchSize";
        /// <summary>
        /// The value ends in Optout, while the member says OptOut.
        /// </summary>
        public const string UpdateUnsubscriptionsTaskOptOutLimit = "UpdateUnsubscriptionsTaskOptoutLimit";
        public const string UpdateUnsubscriptionsTaskDaysOfInterest = "UpdateUnsubscriptionsTaskDaysOfInterest";
        public const string DownloadExcelBatchSize = "DownloadExcelBatchSize";
        public const string CreatePublicUserReportDownloadPath = "CreatePublicUserReportDownloadPath";
        public const string CreateSegmentRecipientsReportDownloadPath = "CreateSegmentRecipientsReportDownloadPath";       
        public const string ExcludeInternalIpAddresses = "ExcludeInternalIpAddresses";
        public const string InternalIpAddresses = "InternalIpAddresses";
        public const string CreateAllFixedGuidedBrowsePermutation = "CreateAllFixedGuidedBrowsePermutation";
        public const string IntegrationServiceProjectLocation = "IntegrationServiceProjectLocation";
        public const string IntegrationServiceProjectPassword = "IntegrationServiceProjectPassword";        
        public const string IntegrationServiceCompletionCheckFrequency = "IntegrationServiceCompletionCheckFrequency";
        /// <summary>
        /// Not a key but a relative path, written with no leading slash.
        /// </summary>
        public const string ReportUrlBase = "Platform/Site/ExcelReportDownloadList.aspx";        
        public const string PrebuildGuidedBrowseGuidedBrowseIds = "PrebuildGuidedBrowseGuidedBrowseIds";
        public const string PrebuildGuidedBrowseFixedGuidedBrowseIds = "PrebuildGuidedBrowseFixedGuidedBrowseIds";
        public const string PrebuildGuidedBrowseBuildNewAndChangedOnly = "PrebuildGuidedBrowseBuildNewAndChangedOnly";
        public const string Tokenizer = "Tokenizer";
        public const string SpiderAlertSliderWindow = "SpiderAlertSliderWindow";
        public const string SpiderAlertPageViewsThreshold = "SpiderAlertPageViewsThreshold";
        public const string SpiderPageViewsExpirationDuration = "SpiderPageViewsExpirationDuration";
        public const string ProductUpdateProperties = "ProductUpdateProperties";
        public const string DepreciationWindow = "DepreciationWindow";       
        public const string UpdateUnsubscriptionsTaskBatchSize = "UpdateUnsubscriptionsTaskBatchSize";
        public const string RetrieveCampaignStatisticsTaskBatchSize = "RetrieveCampaignStatisticsTaskBatchSize";
        /// <summary>
        /// Separate batch sizes for updates and deletes, with their own switches for weekly,
        /// monthly and all-time summaries and for deleting old records.
        /// </summary>
        public const string CreateContentViewSummaryUpdateBatchSize = "CreateContentViewSummaryUpdateBatchSize";
        public const string CreateContentViewSummaryDeleteBatchSize = "CreateContentViewSummaryDeleteBatchSize";
        public const string CreateContentViewSummaryCreateWeeklySummary = "CreateContentViewSummaryCreateWeeklySummary";
        public const string CreateContentViewSummaryCreateMonthlySummary = "CreateContentViewSummaryCreateMonthlySummary";
        public const string CreateContentViewSummaryCreateAllTimeSummary = "CreateContentViewSummaryCreateAllTimeSummary";
        public const string CreateContentViewSummaryDeleteOldRecords = "CreateContentViewSummaryDeleteOldRecords";
        public const string UpdateProductDisplayStatusTaskTimeInterval = "UpdateproductDisplayStatusTaskTimeInterval";
        public const string DisableCategoryHierarchyLeafCategoryIds = "DisableCategoryHierarchyLeafCategoryIds";       
        public const string RecreateElasticSearchDisableLegacyIndexer = "RecreateElasticSearchDisableLegacyIndexer";
        public const string GenerateProductReportForTalmelorTaskBatchSize = "GenerateProductReportForTalmelorTaskBatchSize";
        public const string CleanupElasticSearchIndexTaskBatchSize = "CleanupElasticSearchIndexTaskBatchSize";
        public const string CleanupElasticSearchIndexTaskForAllProducts = "CleanupElasticSearchIndexTaskForAllProducts";
        public const string GenerateProductReportForTalmelorTaskCsvSize = "GenerateProductReportForTalmelorTaskCsvSize";
        public const string GenerateProductReportForTalmelorTaskS3BucketUrl = "GenerateProductReportForTalmelorTaskS3BucketUrl";        
        public const string UpdateSearchMappingEnableSynonyms = "UpdateSearchMappingEnableSynonyms";
        public const string RecreateElasticSearchProductIndex = "RecreateElasticSearchProductIndex";
        public const string RecreateElasticSearchVendorIndex = "RecreateElasticSearchVendorIndex";
        public const string RecreateElasticSearchArticleIndex = "RecreateElasticSearchArticleIndex";
        public const string RecreateElasticSearchForumIndex = "RecreateElasticSearchForumIndex";
        public const string UpdateElasticSearchIndexRetryCount = "UpdateElasticSearchIndexRetryCount";
        public const string ThreadSize = "ThreadSize";
        public const string UpdateVendorProductRanksTaskBatchSize = "UpdateVendorProductRanksTaskBatchSize";
        /// <summary>
        /// Archive, restore, sync and change-tracking batch sizes have separate keys for products
        /// and articles, so each can be set on its own.
        /// </summary>
        public const string ArchiveProductTaskBatchSize = "ArchiveProductTaskBatchSize";
        public const string ProductSyncTaskBatchSize = "ProductSyncTaskBatchSize";
        public const string AssociateProductsToGeneratedCategoriesTaskBatchSize = "AssociateProductsToGeneratedCategoriesTaskBatchSize";
        public const string ArticleArchiveTaskBatchSize = "ArticleArchiveTaskBatchSize";
        public const string ProductRestoreTaskBatchSize = "ProductRestoreTaskBatchSize";
        public const string ProductChangeTrackingTaskBatchSize = "ProductChangeTrackingTaskBatchSize";
        public const string ArticleChangeTrackingTaskBatchSize = "ArticleChangeTrackingTaskBatchSize";
        public const string ArticleRestoreTaskBatchSize = "ArticleRestoreTaskBatchSize";
        public const string RapidMasterDataSyncTaskBatchSize = "RapidMasterDataSyncTaskBatchSize";
        public const string RapidDataProcessorTaskBatchSize = "RapidDataProcessorTaskBatchSize";        
    }
    /// <summary>
    /// Spider setting keys; the spider alert window, page view threshold and expiration keys are in
    /// SchedulerKeys instead.
    /// </summary>
    public static class SpiderSettingKey
    {
        public const string ThresholdCombineRule = "ThresholdCombineRule";
        public const string ThreatScoreThreshold = "ThreatScoreThreshold";
        public const string VisitorTypeThreshold = "VisitorTypeThreshold";
    }
}
