using System.Configuration;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Wipes a site's data in a dependency order, deleting dependent rows before the rows they
    /// refer to.
    /// </summary>
    public class DataResetService : ServiceBase, IDataResetService
    {
        /// <summary>
        /// Reset the Site data for the given site id.
        /// </summary>
        /// <param name="siteId">SiteId</param>
        public void ResetSiteData(int siteId)
        {
            // Does nothing when the site id is unknown.
            var site = ServiceFactory.CreateService<SiteService>().GetSite(siteId);
            if (site != null)
            {
                // Static data is cleared before URLs and page history.
                ResetSiteDataFromStatic(siteId);

                ResetSiteDataFromUrl(siteId);
            }
        }


        #region Static data

        /// <summary>
        /// Reset the application level static data for the given siteId.
        /// </summary>
        /// <param name="siteId">SiteId</param>
        public void ResetSiteDataFromStatic(int siteId)
        {
            // Reset advertisement.
            ResetSiteAdvertisementData(siteId);

            // Reset tasks and content.
            ResetSiteTasks(siteId);

            // Reset taxonomy.
            ResetSiteTaxonomy(siteId);

            // Reset email actions and batches.
            ResetSiteEmail(siteId);

            // Reset files.
            DeleteSiteFiles(siteId);

            // URL and 404 handled separately
        }

        /// <summary>
        /// Reset all the advertisement for the given siteId
        /// </summary>
        /// <param name="siteId">SiteId</param>
        public void ResetSiteAdvertisementData(int siteId)
        {
            // Slots are deleted first, then click-throughs, then types, so that types are removed
            // last.
            var advertisementService = ServiceFactory.CreateService<AdvertisementService>();
            var analyticsService = ServiceFactory.CreateService<AnalyticsService>();

            //Reset advertisement
            advertisementService.DeleteAdvertisementSlots(siteId);
            analyticsService.DeletePageClickThroughBySiteId(siteId);
            advertisementService.DeleteAdvertisementTypes(siteId);
        }

        /// <summary>
        /// Reset Tasks and Content for the given site.
        /// </summary>
        /// <param name="siteId"></param>
        public void ResetSiteTasks(int siteId)
        {
            // The steps below run in dependency order, each removing rows that later-deleted rows
            // are referenced by; reordering them may break deletes. Step 11 is not present.
            var contentService = ServiceFactory.CreateService<ContentService>();
            var analyticsService = ServiceFactory.CreateService<AnalyticsService>();

            // 1. Delete reference
            ServiceFactory.CreateService<TaskService>().ResetTasks(siteId);

            // 2. Delete the content pageview points
            analyticsService.DeleteContentPageViewListBySiteId(siteId);

            // 3. Delete all lifecyle changes before content
            ServiceFactory.CreateService<LifeCycleService>().DeleteLifeCycleChangeListBySiteId(siteId);

            // 4. Delete content comments
            ServiceFactory.CreateService<ContentCommentService>().DeleteCommentsBySiteId(siteId);

            // 5. Lead form responses and import issues
            ServiceFactory.CreateService<LeadService>().DeleteLeadsForSite(siteId);

            // 6. Delete all Content fields
            contentService.DeleteContentFormFields(siteId);

            // 7. Delete the form fields linked to the forms
            contentService.DeleteContentApplicationLeadForms(siteId);

            // 8. Delete all the forms associated to the tasks
            contentService.DeleteContentForms(siteId);

            // 9. Delete associations to content
            ServiceFactory.CreateService<AssociationService>().DeleteAssociationsBySiteId(siteId);

            // 10. Drop the content associations onto the taxonomy
            ServiceFactory.CreateService<TaxonomyService>().ResetTaxonomy(siteId);

            // 12. Delete all Syndications.
            contentService.DeleteSyndications(siteId);

            // 13. Finally delete the contents of the site
            contentService.ResetContents(siteId);
        }

        /// <summary>
        /// Reset taxonomies.
        /// </summary>
        /// <param name="siteId"></param>
        public void ResetSiteTaxonomy(int siteId)
        {
            // Taxonomy page-view summaries are removed before the taxonomy itself is reset.
            var analyticsService = ServiceFactory.CreateService<AnalyticsService>();
            var taxonomyService = ServiceFactory.CreateService<TaxonomyService>();

            // Delete the taxonomy page views
            analyticsService.DeletePageViewSummaries(siteId);

            // Reset all the taxonomy task and content associations etc
            taxonomyService.ResetTaxonomy(siteId);
        }

        /// <summary>
        /// Reset email actions for the given site.  Delete all email batches and discrete email actions.
        /// </summary>
        /// <param name="siteId"></param>
        public void ResetSiteEmail(int siteId)
        {
            // Email actions are deleted before email batches.
            var emailActionService = ServiceFactory.CreateService<EmailActionService>();

            // 8. Delete the emails
            emailActionService.DeleteAllEmailActions(siteId);

            // 9. Delete email batches
            emailActionService.DeleteEmailBatches(siteId);

        }


        /// <summary>
        /// Reset Files
        /// </summary>
        /// <param name="siteId">SiteId</param>
        public void DeleteSiteFiles(int siteId)
        {
            // Only the File table rows are deleted here.
            var fileService = ServiceFactory.CreateService<FileService>();

            // Delete all rows in File table
            fileService.DeleteFiles(siteId);
        }


        #endregion

        #region Dynamic data

        /// <summary>
        /// Reset the application level content for the given siteId.
        /// </summary>
        /// <param name="siteId">SiteId</param>
        public void ResetSiteDataFromDynamic(int siteId)
        {
            // The section is re-read from the config file so that edits apply without a restart.
            ConfigurationManager.RefreshSection("DataResets");
            // Null when the section is missing or of another type, in which case nothing is
            // deleted.
            var dataResetsConfigSection = ConfigurationManager.GetSection("DataResets") as NameValueCollectionConfigurationSection;

            if (dataResetsConfigSection != null)
            {
                foreach (string key in dataResetsConfigSection.Settings)
                {
                    // Each setting value names a table, which is logged and then cleared for the
                    // site.
                    Log.Debug("Site Data Reset: Deleting table data for \"" + dataResetsConfigSection.Settings[key].Value + "\".");

                    var siteDataResetDao = new SiteDataResetDao(dataResetsConfigSection.Settings[key].Value);
                    siteDataResetDao.DeleteBySiteId(siteId);
                }
            }
        }

        #endregion

        #region URLs and 404s


        /// <summary>
        /// Reset URL redirects for the given site
        /// </summary>
        /// <param name="siteId">SiteId</param>
        public void ResetSiteDataFromUrl(int siteId)
        {
            // Page history is deleted before private URLs.
            var contentService = ServiceFactory.CreateService<ContentService>();

            // Reset Page History
            contentService.DeletePageHistory(siteId);

            // Reset urls.
            contentService.DeletePrivateUrls(siteId);
        }


        #endregion
    }
}
