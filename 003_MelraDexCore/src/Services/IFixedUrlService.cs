using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The IFixedUrlService interface.
    /// </summary>
    public interface IFixedUrlService
    {
        #region FixedUrl Methods

        #region Get FixedUrl Methods

        #region GetFixedUrl(int) Method

        /// <summary>
        /// The GetFixedUrl method retrieves the fixed url that corresponds to the specified id.
        /// </summary>
        /// <param name="fixedUrlId">Fixed Url key that is to be matched.</param>
        /// <returns>FixedUrl.</returns>
        FixedUrl GetFixedUrl(int fixedUrlId);

        #endregion

        #region GetFixedUrl(ContentType, int) Method

        /// <summary>
        /// The GetFixedUrl method retrieves the fixed url that corresponds to the specified id.
        /// </summary>
        /// <param name="contentType">The content type.</param>
        /// <param name="contentId">The content id.</param>
        /// <returns>FixedUrl.</returns>
        FixedUrl GetFixedUrl(ContentType contentType, int contentId);

        #endregion

        #region GetFixedUrl(string) Method

        /// <summary>
        /// The GetFixedUrl method retrieves the fixed url that corresponds to the specified id.
        /// </summary>
        /// <param name="url">The url.</param>
        /// <returns>FixedUrl.</returns>
        FixedUrl GetFixedUrl(string url);

        #endregion

        #region GetFixedUrlSettings Method

        /// <summary>
        /// The GetFixedUrlSettings method retrieves the collection of fixed url settings for the specified fixedUrlId.
        /// </summary>
        /// <param name="fixedUrlId">The fixed url id that is to be matched</param>
        /// <returns>FixedUrlSettingCollection.</returns>
        FixedUrlSettingCollection GetFixedUrlSettings(int fixedUrlId);

        #endregion

        #region GetFixedUrlSettingByFixedUrlIdAndSettingKey Method

        /// <summary>
        /// The GetFixedUrlSettingByFixedUrlIdAndSettingKey method retrieves the fixed url setting for the corresponding fixedUrlId and settingKey.
        /// </summary>
        /// <param name="fixedUrlId">FixedUrl id that is to be matched.</param>
        /// <param name="settingKey">The setting key that is to be matched.</param>
        /// <returns>FixedUrlSetting.</returns>
        FixedUrlSetting GetFixedUrlSettingByFixedUrlIdAndSettingKey(int fixedUrlId, string settingKey, int siteId);

        #endregion

        #region GetLegacyFixedUrl Method

        /// <summary>
        /// The GetLegacyFixedUrl method retrieves the legacy fixed url that corresponds to the specified fixed url.
        /// </summary>
        /// <param name="url">FixedUrl that is to be matched.</param>
        /// <returns>LegacyFixedUrl.</returns>
        LegacyFixedUrl GetLegacyFixedUrl(string url);

        #endregion

        #region GetFixedUrls Methods

        #region GetFixedUrls(contentType, contentId)

        /// <summary>
        /// The GetFixedUrls method retrieves the collection fixed urls for the content type and content.
        /// </summary>
        /// <param name="contentTypeId">Content type id.</param>
        /// <param name="contentIds">Content ids.</param>
        /// <returns>FixedUrlCollection.</returns>
        FixedUrlCollection GetFixedUrls(ContentType contentTypeId, string contentIds);

        #endregion


        #endregion

        #endregion

        #region Save Methods

        #region SaveFixedUrl Method

        /// <summary>
        /// The SaveFixedUrl method saves the specified fixed url.
        /// </summary>
        /// <param name="fixedUrl"></param>
        void SaveFixedUrl(FixedUrl fixedUrl);

        #endregion

        #region SaveFixedUrlSetting Method

        /// <summary>
        /// The SaveFixedUrlSetting method saves the specified fixed url setting.
        /// </summary>
        /// <param name="fixedUrlSetting"></param>
        void SaveFixedUrlSetting(FixedUrlSetting fixedUrlSetting);
        
        #endregion

        #region SaveFixedUrlSettings Method

        /// <summary>
        /// The SaveFixedUrlSettings method saves the fixed url setting collection within a transaction.
        /// </summary>
        /// <param name="fixedUrlSettings"></param>
        void SaveFixedUrlSettings(FixedUrlSettingCollection fixedUrlSettings);

        #endregion

        #region DeleteFixedUrlSettings Method

        /// <summary>
        /// The DeleteFixedUrlSettings method deletes the fixed url setting entities for the specified site.
        /// </summary>
        /// <param name="siteId">The siteId.</param>
        void DeleteFixedUrlSettings(int siteId);

        #endregion

        #endregion

        #endregion

        #region VanityUrl Methods

        /// <summary>
        /// Short-URL entries are held as VanityUrl and are separate from fixed URLs.
        /// </summary>
        VanityUrl GetVanityUrl(int vanityUrlId);

        /// <summary>
        /// Saves one vanity URL.
        /// </summary>
        void SaveVanityUrl(VanityUrl vanityUrl);

        /// <summary>
        /// Removes one vanity URL by its id.
        /// </summary>
        void DeleteVanityUrl(int vanityUrlId);

        /// <summary>
        /// Removes all vanity URLs of a site.
        /// </summary>
        void DeleteVanityUrlBySiteId(int siteId);

        /// <summary>
        /// Short URLs are resolved within a site, so the site id is part of the key.
        /// </summary>
        VanityUrl GetVanityUrlBySiteIdAndShortUrl(int siteId, string shortUrl);

        /// <summary>
        /// Paged by start and end index.
        /// </summary>
        VanityUrlCollection GetVanityUrlsBySiteId(int siteId, int startIndex, int endIndex);

        /// <summary>
        /// Same paging as GetVanityUrlsBySiteId, but it returns information records.
        /// </summary>
        VanityInformationCollection GetVanityInformationBySiteId(int siteId, int startIndex, int endIndex);

        #endregion
    }
}
