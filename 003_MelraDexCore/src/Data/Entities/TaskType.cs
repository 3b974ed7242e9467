/*
 * Kinds of scheduled task, identified by number. Most members take implicit values, counting up by
 * one from the last explicit value. A few pin a number, which leaves gaps such as 8, 11 and 16.
 * Inserting a member before any later member shifts every implicit value after it, while adding at
 * the end keeps existing numbers.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum TaskType
    {
        #region	Enumeration Members
		None							    = 0,

        UpdateFullTextCatalog				= 1,
        RecreateFullTextCatalog,
        CreateSiteMap,
        RecreateCategoryProductCount,
        ManageCampaigns,
        DeployCampaign,
        RetrieveCampaignStatistics,
        /// <summary>
        /// Pinned at 9 after RetrieveCampaignStatistics (7), so no member takes 8. DeployLeads
        /// after it is 10.
        /// </summary>
        CreateContentViewSummary            = 9,
        DeployLeads,
        DownloadBulkEmailSubscriberList     = 12,
        ClearLogEntries,
        ClearTaskHistory,
        DailyRegisteredUserList,
        UpdateProductCompleteness           = 17,
        UpdateContentLocation,
        /// <summary>
        /// Pinned at 22 after UpdateContentLocation (18), leaving 19 to 21 without a member.
        /// </summary>
        UpdateSearchMapping = 22,
        RecreateElasticSearchIndex,
        UpdateArticleDisplayStatus,
        UpdateProductDisplayStatus,
        AssociateArticleToArticle,
        CreateTemplateReportExcelFile,
        /// <summary>
        /// Pinned at 29 after CreateTemplateReportExcelFile (27). The implicit run restarts here,
        /// so Verbose is 31.
        /// </summary>
        UpdateElasticSearchIndex = 29,
        AssociateVendorAllProductsToArticle,
        Verbose, 
        UpdateAllProductsWithVendorSettingsTemplate,
        SearchContentModifiedQueueConsumer,
        UpdateUnsubscriptions,
        ProductUpload,
        CreatePublicUserReport,
        CreateContentRating,
        CreateFixedGuidedBrowsePermutation,
        CreateSegmentRecipientsReport,
        ExecuteIntegrationServices,
        UpdateSearchPerformanceStatistics,
        ToggleVendorAssociatedProductEnabledStatus,
        ContentPageViewQueueConsumer,
        PreBuildGuidedBrowse,
        SpiderPageViewQueueConsumer,
        SpiderAlert,
        DisableCategoryHierarchy,
        CreateSearchOptionsReport,
        AssociateProductsToGeneratedCategories,
        GenarateProductReportForRalneren,
        CleanupElasticSearchIndex,
        UpdateVendorProductRanks,
        ArchiveSolutionProductArchive,
        ArchiveSolutionProductSync,
        ProductChangeTracking,
        ArticleChangeTracking,
        ArticleArchive,
        ArchiveSolutionProductRestore,
        ArticleRestore,
        RapidMasterDataSync,
        /// <summary>
        /// Implicitly 61, the end of the run of 33 members counting up from 29.
        /// </summary>
        RapidDataProcessor
        #endregion	Enumeration Members
    }
}
