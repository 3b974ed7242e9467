/*
 * Declares storage for Url records, looked up by id, by URL text or in bulk from an id string,
 * plus building a product's website URL for a vendor and GeoLocation.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    public interface IUrlService
    {
        void DeleteUrl(int urlId);
        /// <summary>
        /// Takes no arguments, so nothing in the signature narrows what it deletes.
        /// </summary>
        void DeleteUrlList();
        Url GetUrlByUrlId(int urlId);
        Url GetUrlByUrlName(string url);
        void SaveUrl(Url url);
        string GetProductWebsiteUrl(int productId, int vendorId, GeoLocation location);
        UrlCollection GetUrls(string urlIds);
    }
}
