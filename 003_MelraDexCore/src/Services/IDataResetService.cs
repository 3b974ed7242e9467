namespace MelraDex.Core.Services
{
    /// <summary>
    /// Clears a site's data while the site itself is kept.
    /// </summary>
    public interface IDataResetService
    {
        void ResetSiteData(int siteId);

        void ResetSiteDataFromStatic(int siteId);

        void ResetSiteAdvertisementData(int siteId);

        void ResetSiteTasks(int siteId);

        void ResetSiteTaxonomy(int siteId);

        void ResetSiteEmail(int siteId);

        void DeleteSiteFiles(int siteId);

        void ResetSiteDataFromDynamic(int siteId);

        void ResetSiteDataFromUrl(int siteId);
    }
}
