/*
 * Reads, saves and deletes Url records through IUrlDao, and finds a website address for a product.
 * GetProductWebsiteUrl first tries the product's own URL for a location. If there is none, it
 * falls back to the URL of the vendor contact's website, and it returns an empty string when
 * neither exists.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    public class UrlService : ServiceBase, IUrlService
    {
        public Url GetUrlByUrlId(int urlId)
        {
            return DaoFactory.CreateDao<IUrlDao>().GetById(urlId);
        }

        public void SaveUrl(Url url)
        {
            DaoFactory.CreateDao<IUrlDao>().Save(url);
        }

        public void DeleteUrl(int urlId)
        {
            DaoFactory.CreateDao<IUrlDao>().DeleteById(urlId);
        }

        /// <summary>
        /// Takes no filter argument, unlike DeleteUrl, which removes one record by id.
        /// </summary>
        public void DeleteUrlList()
        {
            DaoFactory.CreateDao<IUrlDao>().DeleteUrlList();
        }

        public Url GetUrlByUrlName(string url)
        {
            return DaoFactory.CreateDao<IUrlDao>().GetUrlByUrlName(url);
        }

        public string GetProductWebsiteUrl(int productId, int vendorId, GeoLocation location)
        {
            // The product's own URL for the location comes first; the vendor lookups below run
            // only when this returns null.
            Url productUrl = ServiceFactory.CreateService<ProductService>().GetProductUrl(productId, location);

            if (productUrl == null)
            {
                ContactService contactService = ServiceFactory.CreateService<ContactService>();

                // get vendor contact
                int contactId = contactService.GetContactId(ContactEntityType.Vendor, vendorId);

                // get website for contact
                Website website = contactService.GetWebsite(contactId, location);

                // A missing website, or one without a UrlId, leaves productUrl null.
                if (website != null && website.UrlId.HasValue)
                {
                    // get website url
                    productUrl = GetUrlByUrlId(website.UrlId.Value);
                }
            }

            // Callers get string.Empty instead of null when neither the product nor the vendor's
            // website has a URL.
            return (productUrl != null) ? productUrl.UrlText : string.Empty;
        }


        /// <summary>
        /// urlIds is one string that goes to the DAO as it is, so its format is set there.
        /// </summary>
        public UrlCollection GetUrls(string urlIds)
        {
            return DaoFactory.CreateDao<IUrlDao>().GetUrls(urlIds);
        }
    }
}
