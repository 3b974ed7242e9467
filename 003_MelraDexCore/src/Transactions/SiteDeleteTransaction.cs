/*
 * Deletes the data stored for one site, identified by SiteId, through a fixed sequence of service
 * calls. Callers run it through Execute, which wraps ExecuteInternal in a TransactionScope.
 * ExecuteInternal calls one private helper per data area. Each helper gets its own service from
 * ServiceFactory and makes its delete calls in a set order. If any call throws, Complete is never
 * reached and the ambient transaction is not committed. SiteId is a plain int and is passed
 * unchanged to every call that takes an argument.
 */
using MelraDex.Core.Services;

namespace MelraDex.Core.Transactions
{
    public class SiteDeleteTransaction : TransactionBase
    {
        /// <summary>
        /// Set this before Execute; if it is left unset, every site-scoped call receives 0.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// The helpers run strictly top to bottom inside one transaction. Moving a step changes
        /// what the later calls find still present, so place new steps deliberately within this
        /// sequence.
        /// </summary>
        protected override void ExecuteInternal()
        {
            // This LeadService instance is created first but used only once, near the end, after
            // vendor data is removed and before URL data.
            var leadService = ServiceFactory.CreateService<LeadService>();
            DeleteSiteContentMetadaData();

            DeleteTagData();

            DeleteActionContents();
            DeleteAdvertisementData();
            DeleteContentLocationData();
            DeleteAssociationData();
            DeleteContentRelevancyData();
            DeleteProductCompletenessData();
            DeleteSearchCategoryData();
            DeleteProductMultimediaData();
            DeleteSchedulerTaskData();
            DeleteExhibitionData();
            DeleteBulkEmailData();
            DeleteArticleData();
            DeleteProductData();
            DeleteLeadData();
            DeletePageData();
            DeleteFieldData();
            DeleteCategoryData();
            DeleteContactData();
            DeleteForumThreadData();
            DeleteUserData();
            DeleteContentsearchData();
            DeleteAnalyticsData();
            DeleteVendorData();
            // The site's lead actions are removed here, apart from DeleteActionContents, which
            // removed action URLs and action content much earlier.
            leadService.DeleteActionsBySiteId(SiteId);
            DeleteUrlData();
            DeleteContentToContentData();
            DeleteFileData();
            DeleteCompressionGroupData();
            // Site-level rows go last, after every other helper has finished.
            DeleteSiteData();
        }

        /// <summary>
        /// Compression groups are removed late, after DeleteProductData has already removed the
        /// compression-group-to-product links for the site.
        /// </summary>
        private void DeleteCompressionGroupData()
        {
            var productService = ServiceFactory.CreateService<ProductService>();
            productService.DeleteCompressionGroupBySiteId(SiteId);
        }

        /// <summary>
        /// DeleteFiles runs after URL and content-to-content data are removed and before
        /// compression groups and the site row.
        /// </summary>
        private void DeleteFileData()
        {
            var fileService = ServiceFactory.CreateService<FileService>();
            fileService.DeleteFiles(SiteId);
        }

        private void DeleteContentLocationData()
        {
            var locationService = ServiceFactory.CreateService<LocationService>();
            locationService.DeleteContentLocationBySiteId(SiteId);
        }

        /// <summary>
        /// Content-to-content settings are removed before the content-to-content links themselves.
        /// </summary>
        private void DeleteContentToContentData()
        {
            var service = ServiceFactory.CreateService<ContentService>();
            service.DeleteContentToContentSettings(SiteId);
            service.DeleteContentToContent(SiteId);
        }

        /// <summary>
        /// Tags, then content tags, are removed early, right after the site's content metadata.
        /// </summary>
        private void DeleteTagData()
        {
            var service = ServiceFactory.CreateService<TagService>();
            service.DeleteTags(SiteId);
            service.DeleteContentTags(SiteId);
        }

        /// <summary>
        /// Forum data is removed from posts to user thread links, then threads, then topics, so the
        /// most specific records go first.
        /// </summary>
        private void DeleteForumThreadData()
        {
            ForumService service = ServiceFactory.CreateService<ForumService>();
            service.DeleteForumThreadPosts(SiteId);
            service.DeleteUserForumThreads(SiteId);
            service.DeleteForumThreads(SiteId);
            service.DeleteForumTopics(SiteId);
        }

        /// <summary>
        /// The category vendor, branch and parameter links are removed first. So are the vendor
        /// settings template category links held by ProductService. Only then are the categories
        /// deleted.
        /// </summary>
        private void DeleteCategoryData()
        {
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            var productService = ServiceFactory.CreateService<ProductService>();

            categoryService.DeleteCategoryVendors(SiteId);
            categoryService.DeleteCategoryBranches(SiteId);
            categoryService.DeleteCategoryParameters(SiteId);
            productService.DeleteVendorSettingsTemplateCategory(SiteId);

            // This call takes no SiteId argument, so nothing passed here narrows its scope to this
            // site.
            categoryService.TruncateCategoryProductCountContributions();

            categoryService.DeleteCategories(SiteId);
        }

        /// <summary>
        /// Each contact's addresses, emails, phones and websites are removed before the site's
        /// contacts.
        /// </summary>
        private void DeleteContactData()
        {
            var contactService = ServiceFactory.CreateService<ContactService>();
            contactService.DeleteContactAddresses(SiteId);
            contactService.DeleteContactEmails(SiteId);
            contactService.DeleteContactPhones(SiteId);
            contactService.DeleteContactWebsites(SiteId);
            contactService.DeleteContacts(SiteId);
            // These three calls take no SiteId argument and run only after the site's contacts are
            // gone.
            contactService.DeleteAddresses();
            contactService.DeleteEmails();
            contactService.DeletePhones();
        }

        /// <summary>
        /// Advertisement slots are removed before advertisement types.
        /// </summary>
        private void DeleteAdvertisementData()
        {
            var service = ServiceFactory.CreateService<AdvertisementService>();
            service.DeleteAdvertisementSlots(SiteId);
            service.DeleteAdvertisementTypes(SiteId);
        }

        /// <summary>
        /// Vendor prices, vendor lists, category lists and product-to-product links are removed
        /// here, ahead of DeleteProductData, which deletes the products. Public user field options
        /// are removed before their fields.
        /// </summary>
        private void DeleteAssociationData()
        {
            var productService = ServiceFactory.CreateService<ProductService>();

            productService.DeleteProductVendorPriceBySiteId(SiteId);
            productService.DeleteProductVendorListBySiteId(SiteId);
            productService.DeleteProductCategoryListBySiteId(SiteId);
            productService.DeleteProductToProductBySiteId(SiteId);

            var userService = ServiceFactory.CreateService<UserService>();
            userService.DeletePublicUserFieldOptions(SiteId);
            userService.DeletePublicUserFields(SiteId);
        }

        /// <summary>
        /// Compression links, URLs, specification data and parameters go before
        /// DeleteProductListBySiteId, which comes last. Specification lists go before specification
        /// types.
        /// </summary>
        private void DeleteProductData()
        {
            var productService = ServiceFactory.CreateService<ProductService>();
            productService.DeleteCompressionGroupToProductBySiteId(SiteId);
            productService.DeleteProductUrlBySiteId(SiteId);
            productService.DeleteSpecificationListBySiteId(SiteId);
            productService.DeleteContentSpecificationBySiteId(SiteId);
            productService.DeleteCategorySpecificationTypeListBySiteId(SiteId);
            productService.DeleteSpecificationTypeListBySiteId(SiteId);
            productService.DeleteProductParameterListBySiteId(SiteId);
            productService.DeleteProductListBySiteId(SiteId);
        }

        /// <summary>
        /// Module instance settings and common module instances go before module instances. Fixed
        /// URL settings and page types go before fixed URLs, page parameters and pages. Content
        /// metadata pages are removed last.
        /// </summary>
        private void DeletePageData()
        {
            var pageService = ServiceFactory.CreateService<PageService>();
            var moduleService = ServiceFactory.CreateService<ModuleService>();
            var service = ServiceFactory.CreateService<FixedUrlService>();

            moduleService.DeleteModuleInstanceSettingListBySiteId(SiteId);
            moduleService.DeletePageCommonModuleInstanceList(SiteId);
            moduleService.DeleteModuleInstanceListBySiteId(SiteId);
            service.DeleteFixedUrlSettings(SiteId);
            pageService.DeletePageTypes(SiteId);
            pageService.DeleteLegacyFixedUrlListBySiteId(SiteId);
            pageService.DeleteFixedUrlListBySiteId(SiteId);
            pageService.DeletePageParameterListBySiteId(SiteId);
            pageService.DeletePageListBySiteId(SiteId);
            pageService.DeleteContentMetadataPagesBySiteId(SiteId);
        }

        /// <summary>
        /// Deploy data, schedules, forms, field options and fields are removed before the leads
        /// list itself.
        /// </summary>
        private void DeleteLeadData()
        {
            var service = ServiceFactory.CreateService<LeadService>();
            service.DeleteLeadDeployDataListBySiteId(SiteId);
            service.DeleteLeadDeployScheduleListBySiteId(SiteId);
            service.DeleteLeadFormListBySiteId(SiteId);
            service.DeleteLeadFieldOptionListBySiteId(SiteId);
            service.DeleteLeadFieldListBySiteId(SiteId);
            service.DeleteLeadListBySiteId(SiteId);
        }

        /// <summary>
        /// Option mappings go before field mappings, then field options, then the fields
        /// themselves.
        /// </summary>
        private void DeleteFieldData()
        {
            var fieldService = ServiceFactory.CreateService<FieldService>();
            fieldService.DeleteFieldOptionsMappingsBySiteId(SiteId);
            fieldService.DeleteFieldMappingsBySiteId(SiteId);
            fieldService.DeleteFieldOptionListBySiteId(SiteId);
            fieldService.DeleteFieldListBySiteId(SiteId);
        }

        /// <summary>
        /// Nicknames, profiles and logins go before the public users. After user roles are removed,
        /// the last three calls take no SiteId argument.
        /// </summary>
        private void DeleteUserData()
        {
            var userService = ServiceFactory.CreateService<UserService>();

            userService.DeletePublicUserNicknames(SiteId);

            userService.DeletePublicUserProfiles(SiteId);
            userService.DeletePublicUserLogins(SiteId);

            userService.DeletePublicUsers(SiteId);

            userService.DeleteUserRoles(SiteId);
            userService.DeleteAllUsersWithoutRoles();
            userService.DeleteAllAspNetMembershipsWithoutAdminUser();
            userService.DeleteAllAspNetUsersWithoutAdminUser();
        }

        /// <summary>
        /// The site's content text list is removed after user data and before analytics.
        /// </summary>
        private void DeleteContentsearchData()
        {
            var searchService = ServiceFactory.CreateService<SearchService>();
            searchService.DeleteContentTextList(SiteId);
        }

        /// <summary>
        /// Runs after DeleteCategoryData has removed category vendor links. Vendor parameters,
        /// currency locations, template currency locations, office setups and templates are removed
        /// before the vendors.
        /// </summary>
        private void DeleteVendorData()
        {
            var productService = ServiceFactory.CreateService<ProductService>();
            productService.DeleteVendorParameters(SiteId);
            productService.DeleteVendorCurrencyLocationBySiteIdList(SiteId);
            productService.DeleteVendorSettingsTemplateCurrencyLocationBySiteId(SiteId);
            productService.DeleteVendorOfficeSetupsBySiteId(SiteId);
            productService.DeleteVendorSettingsTemplatesBySiteId(SiteId);
            productService.DeleteVendors(SiteId);
        }

        /// <summary>
        /// Parameters, HTTP aliases and menu actions go before DeleteSite, the final call of the
        /// whole transaction.
        /// </summary>
        private void DeleteSiteData()
        {
            var siteService = ServiceFactory.CreateService<SiteService>();
            siteService.DeleteSiteParameters(SiteId);
            siteService.DeleteHttpAliasList(SiteId);
            siteService.DeleteMenuActionsBySiteId(SiteId);
            siteService.DeleteSite(SiteId);
        }

        /// <summary>
        /// DeleteUrlList takes no SiteId argument. It runs after lead actions are removed and
        /// before content-to-content data.
        /// </summary>
        private void DeleteUrlData()
        {
            UrlService service = ServiceFactory.CreateService<UrlService>();
            service.DeleteUrlList();
        }

        /// <summary>
        /// Removes page view summaries, content page views and click-throughs for the site.
        /// </summary>
        private void DeleteAnalyticsData()
        {
            var analyticsService = ServiceFactory.CreateService<AnalyticsService>();
            analyticsService.DeletePageViewSummaries(SiteId);
            analyticsService.DeleteContentPageViewListBySiteId(SiteId);
            analyticsService.DeletePageClickThroughBySiteId(SiteId);
        }

        /// <summary>
        /// Custom properties, comments, parameters, ratings and resource data go before the
        /// articles. Article authors go before authors, and sections before articles. Type
        /// parameters and then article types close the sequence.
        /// </summary>
        private void DeleteArticleData()
        {
            ArticleService articleService = ServiceFactory.CreateService<ArticleService>();

            articleService.DeleteArticleCustomProperty(SiteId);

            articleService.DeleteCustomProperties(SiteId);
            articleService.DeleteArticleComments(SiteId);
            articleService.DeleteArticleParameters(SiteId);
            articleService.DeleteArticleRatings(SiteId);
            articleService.DeleteArticleResourceAttributes(SiteId);
            articleService.DeleteArticleResourceSettings(SiteId);
            articleService.DeleteArticleResource(SiteId);
            articleService.DeleteArticleSectionSettingsBySiteId(SiteId);
            articleService.DeleteArticleSettings(SiteId);
            articleService.DeleteArticleAuthors(SiteId);
            articleService.DeleteAuthors(SiteId);
            articleService.DeleteArticleSections(SiteId);
            articleService.DeleteArticles(SiteId);
            articleService.DeleteArticleTypeParameters(SiteId);
            articleService.DeleteArticleTypes(SiteId);

        }

        /// <summary>
        /// Content metadata is the first thing deleted in the whole transaction.
        /// </summary>
        private void DeleteSiteContentMetadaData()
        {
            var service = ServiceFactory.CreateService<ContentService>();
            service.DeleteContentMetadata(SiteId);
        }

        /// <summary>
        /// Vendor specials and category-to-vendor links go before exhibition vendors and
        /// categories. The exhibitions themselves are removed last.
        /// </summary>
        private void DeleteExhibitionData()
        {
            var service = ServiceFactory.CreateService<ExhibitionService>();
            service.DeleteExhibitionVendorSpecialBySiteId(SiteId);
            service.DeleteExhibitionCategoryToExhibitionVendorBySiteId(SiteId);
            service.DeleteExhibitionVendorBySiteId(SiteId);
            service.DeleteExhibitionCategoryBySiteId(SiteId);
            service.DeleteExhibitionsBySiteId(SiteId);
        }

        /// <summary>
        /// Schedules of every frequency, template panes and campaign-level records are removed
        /// first. Campaigns, email templates, campaign types and bulk email types come last, in
        /// that order.
        /// </summary>
        private void DeleteBulkEmailData()
        {
            var service = ServiceFactory.CreateService<BulkEmailService>();
            service.DeleteWeeklySchedules(SiteId);
            service.DeleteOnetimeSchedules(SiteId);
            service.DeleteMonthlySchedules(SiteId);
            service.DeleteDailySchedules(SiteId);
            service.DeleteEmailTemplatePanes(SiteId);
            service.DeleteCampaignTypeEmailTemplates(SiteId);
            service.DeleteCampaignContentDataBySiteId(SiteId);
            service.DeleteCampaignTypeContentGroupsBySiteId(SiteId);
            service.DeleteCampaignUsers(SiteId);
            service.DeleteCampaignStatisticBySiteId(SiteId);
            service.DeleteCampaignContents(SiteId);
            service.DeleteCampaignLogBySiteId(SiteId);
            service.DeleteBulkEmailTypeFieldBySiteId(SiteId);
            service.DeleteBulkEmailLists(SiteId);
            // Recipient click URLs are removed before the recipients.
            service.DeleteCampaignRecipientClickUrls(SiteId);
            service.DeleteCampaignRecipients(SiteId);
            service.DeleteSegmentAdditionalEmailsBySiteId(SiteId);
            service.DeleteSegmentConditionsBySiteId(SiteId);
            service.DeleteSegmentFieldsBySiteId(SiteId);
            service.DeleteCampaignSegmentsBySiteId(SiteId);
            service.DeleteSegmentsBySiteId(SiteId);            
            // This second recipient deletion, keyed by site, follows DeleteCampaignRecipients and
            // runs after the segment data is gone.
            service.DeleteCampaignRecipientsBySiteId(SiteId);
            service.DeleteRegionLocationsBySiteId(SiteId);
            service.DeleteRegionsBySiteId(SiteId);
            service.DeleteCampaigns(SiteId);
            service.DeleteEmailTemplates(SiteId);
            service.DeleteCampaignTypes(SiteId);
            service.DeleteBulkEmailTypes(SiteId);
        }

        /// <summary>
        /// Trigger settings and task history go before triggers, task settings and tasks.
        /// </summary>
        private void DeleteSchedulerTaskData()
        {
            var service = ServiceFactory.CreateService<SchedulerService>();
            service.DeleteTriggerSettingList(SiteId);
            service.DeleteTaskHistoryBySiteId(SiteId);
            service.DeleteTriggerList(SiteId);
            service.DeleteTaskSettingsBySiteId(SiteId);
            service.DeleteTasks(SiteId);
        }

        /// <summary>
        /// Multimedia item settings are removed before the items.
        /// </summary>
        private void DeleteProductMultimediaData()
        {
            var service = ServiceFactory.CreateService<ProductService>();
            service.DeleteProductMultimediaItemSettingsBySiteId(SiteId);
            service.DeleteProductMultimediaItems(SiteId);
        }

        /// <summary>
        /// Action URLs go before action content. The lead actions themselves wait until near the
        /// end of ExecuteInternal.
        /// </summary>
        private void DeleteActionContents()
        {
            var service = ServiceFactory.CreateService<LeadService>();
            service.DeleteActionUrlsBySiteId(SiteId);
            service.DeleteActionContentBySiteId(SiteId);
        }

        private void DeleteContentRelevancyData()
        {
            var service = ServiceFactory.CreateService<SearchService>();
            service.DeleteContentRelevancyBySiteId(SiteId);             
        }

        private void DeleteProductCompletenessData()
        {
            var service = ServiceFactory.CreateService<ProductService>();
            service.DeleteProductCompletenessBySiteId(SiteId);
        }

        /// <summary>
        /// Aspect contents go before aspects. Option links inside groups, guided browse groups and
        /// permutations go before their parents. Search options, search groups and then content
        /// status are removed last.
        /// </summary>
        private void DeleteSearchCategoryData()
        {
            var service = ServiceFactory.CreateService<SearchCategoryService>();
            service.DeleteSearchAspectContentsBySiteId(SiteId);
            service.DeleteSearchAspectsBySiteId(SiteId);
            service.DeleteProductSearchOptionsBySiteId(SiteId);
            service.DeleteCategorySearchGroupSearchOptionsBySiteId(SiteId);
            service.DeleteGuidedBrowseSearchGroupSearchOptionsBySiteId(SiteId);
            service.DeleteGuidedBrowseSearchGroupsBySiteId(SiteId);
            service.DeleteGuidedBrowsesBySiteId(SiteId);
            service.DeleteFixedGuidedBrowsePermutationsBySiteId(SiteId);
            service.DeleteFixedGuidedBrowsesBySiteId(SiteId);
            service.DeleteCategorySearchGroupsBySiteId(SiteId);
            service.DeleteSearchOptionToSearchOptionsBySiteId(SiteId);
            service.DeleteSearchOptionsBySiteId(SiteId);
            service.DeleteSearchGroupsBySiteId(SiteId);
            service.DeleteSearchContentStatusBySiteId(SiteId);
        }
    }
}
