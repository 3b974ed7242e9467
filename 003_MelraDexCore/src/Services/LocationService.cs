using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Transactions;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Services.Interfaces;

namespace MelraDex.Core.Services
{
    public class LocationService : ServiceBase, ILocationService
    {
        #region Public
        public ContentLocationCollection GetContentLocations(ContentType contentType, int contentId)
        {
            return DaoFactory.CreateDao<IContentLocationDao>().GetContentLocations(contentType, contentId);
        }

        public ContentLocationCollection GetContentLocations(ContentType contentType, string contentIds)
        {
            return DaoFactory.CreateDao<IContentLocationDao>().GetContentLocations(contentType, contentIds);
        }

        /// <summary>
        /// The sync record holds only the id, which is the one thing left once the row is deleted.
        /// </summary>
        public void DeleteContentLocation(int contentLocationId)
        {
            DaoFactory.CreateDao<IContentLocationDao>().DeleteById(contentLocationId);

            //
            // Save in RapidDeletedMasterData for master data sync
            //
            DaoFactory.CreateDao<IRapidDeletedMasterDataDao>().Save(new RapidDeletedMasterData(contentLocationId, MasterDataSyncContentType.ContentLocation));
        }

        public void SaveContentLocation(ContentLocation contentLocation)
        {
            DaoFactory.CreateDao<IContentLocationDao>().Save(contentLocation);
        }

        /// <summary>
        /// All saves and deletes commit together or not at all. Unlike the other delete paths, this
        /// one writes no sync records.
        /// </summary>
        public void SaveContentLocations(ContentLocationCollection updatedLocations, ContentLocationCollection deletedLocations)
        {
            using (var scope = new TransactionScope())
            {
                IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();

                foreach (ContentLocation contentLocation in updatedLocations)
                {
                    contentLocationDao.Save(contentLocation);
                }

                foreach (ContentLocation contentLocation in deletedLocations)
                {
                    contentLocationDao.Delete(contentLocation);
                }

                scope.Complete();
            }
        }

        public GeoLocation SaveContentLocations(int contentId, ContentLocationCollection updatedLocations, ContentLocationCollection deletedLocations)
        {
            // Included locations are OR-ed into output and excluded ones into exc. The exclusions
            // are removed only after every row is read, so an exclusion wins no matter where it
            // sits in the list. For example, including a region that covers countries A and B and
            // excluding B leaves only A.
            var output = new GeoLocation();
            var exc = new GeoLocation();
            IContentLocationDao contentLocationDao = DaoFactory.CreateDao<IContentLocationDao>();
            IRapidDeletedMasterDataDao rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();

            // Either collection may be null, and that side is then skipped. When both are null the
            // result is an empty GeoLocation.
            if (updatedLocations != null)
            {
                foreach (ContentLocation cl in updatedLocations)
                {
                    // Each row is stamped with this content id before saving, whatever id it
                    // carried in.
                    cl.ContentId = contentId;
                    contentLocationDao.Save(cl);

                    GeoLocation geoLocation = null;

                    switch (cl.LocationType)
                    {
                        case LocationType.Country:

                            Country country = GetCountry(cl.LocationId);
                            // Only the four flag values are taken from the country or region. The
                            // fifth constructor argument is always 0 here.
                            geoLocation = new GeoLocation(country.Flag1, country.Flag2, country.Flag3, country.Flag4, 0);

                            break;

                        case LocationType.Region:

                            Region region = GetRegionById(cl.LocationId);
                            geoLocation = new GeoLocation(region.Flag1, region.Flag2, region.Flag3, region.Flag4, 0);
                            break;
                    }

                    if (cl.Exclude)
                    {
                        exc.Or(geoLocation);
                    }
                    else
                    {
                        output.Or(geoLocation);
                    }
                }
            }

            // These deletions are logged one by one for master data sync, right after each delete.
            // There is no transaction around this method, so earlier saves stay if a later step
            // throws.
            if (deletedLocations != null)
            {
                foreach (ContentLocation contentLocation in deletedLocations)
                {
                    contentLocationDao.Delete(contentLocation);

                    //
                    // Save in RapidDeletedMasterData for master data sync
                    //
                    rapidDeletedMasterDataDao.Save(new RapidDeletedMasterData(contentLocation.Id, MasterDataSyncContentType.ContentLocation));
                }
            }

            // Exclusion is applied once, after both loops. The deleted rows play no part in the
            // flags, which are built only from the updated rows.
            output.Exclude(exc);
            return output;
        }

        /// <summary>
        /// Builds the flags with the same include-then-exclude rule as the save method, but saves
        /// nothing. It covers only the rows passed in, so leaving a row out of the list changes the
        /// result.
        /// </summary>
        public GeoLocation GetGeoLocation(ContentLocationCollection contentLocations)
        {
            var output = new GeoLocation();
            var exc = new GeoLocation();

            foreach (ContentLocation cl in contentLocations)
            {
                GeoLocation geoLocation = null;

                switch (cl.LocationType)
                {
                    case LocationType.Country:

                        Country country = GetCountry(cl.LocationId);
                        geoLocation = new GeoLocation(country.Flag1, country.Flag2, country.Flag3, country.Flag4, 0);

                        break;

                    case LocationType.Region:

                        Region region = GetRegionById(cl.LocationId);
                        geoLocation = new GeoLocation(region.Flag1, region.Flag2, region.Flag3, region.Flag4, 0);
                        break;
                }

                if (cl.Exclude)
                {
                    exc.Or(geoLocation);
                }
                else
                {
                    output.Or(geoLocation);
                }
            }

            output.Exclude(exc);
            return output;
        }

        public void SaveContentLocations(ContentType contentType, int contentId, ContentLocationCollection updatedLocations, 
            ContentLocationCollection deletedLocations)
        {
            // The rows are written first, and the merged flags are then copied onto the owning
            // entity for the content type.
            GeoLocation output = SaveContentLocations(contentId, updatedLocations, deletedLocations);

            switch (contentType)
            {
                case ContentType.Product:

                    SaveProductLocation(contentId, output);

                    break;

                case ContentType.Article:

                    SaveArticleLocation(contentId, output);

                    break;

                case ContentType.ProductUrl:

                    SaveProductUrlLocation(contentId, output);

                    break;

                case ContentType.ProductVendorPrice:

                    SaveProductVendorPriceLocation(contentId, output);
                    break;
                case ContentType.ActionUrl:

                    SaveActionUrlLocation(contentId, output);
                    break;

                case ContentType.Contact:

                    SaveContactLocation(contentId, output);
                    break;
                case ContentType.ContentLeadAction:
                    SaveContentLeadActionLocation(contentId, output);
                    break;
                // Rows for this type are saved above, but no entity flags are updated. Any type
                // not listed is handled the same way.
                case ContentType.SpecificationType:
                    break;
            }
        }

        /// <summary>
        /// The lead action location is looked up by the content id. Its four flags are overwritten
        /// only if a record exists, and no record is created otherwise.
        /// </summary>
        private void SaveContentLeadActionLocation(int contentLeadActionId, GeoLocation location)
        {
            IContentLeadActionLocationDao contentLeadActionLocationDao = DaoFactory.CreateDao<IContentLeadActionLocationDao>();
            ContentLeadActionLocation ContentLeadActionLocation = contentLeadActionLocationDao.GetById(contentLeadActionId);
            if (ContentLeadActionLocation != null)
            {
                ContentLeadActionLocation.Flag1 = location.CountryFlag1;
                ContentLeadActionLocation.Flag2 = location.CountryFlag2;
                ContentLeadActionLocation.Flag3 = location.CountryFlag3;
                ContentLeadActionLocation.Flag4 = location.CountryFlag4;
                contentLeadActionLocationDao.Save(ContentLeadActionLocation);
            }
        }

        /// <summary>
        /// The product flags are written through a DAO call rather than by loading and saving the
        /// product entity.
        /// </summary>
        private void SaveProductLocation(int productId, GeoLocation location)
        {
            if (location != null)
            {
                IProductDao productDao = DaoFactory.CreateDao<IProductDao>();

                productDao.UpdateProductLocation(productId, location);
            }
        }

        /// <summary>
        /// The four merged flags replace the article's flags entirely and are not merged with the
        /// old values.
        /// </summary>
        private void SaveArticleLocation(int articleId, GeoLocation location)
        {
            if (location != null)
            {
                IArticleDao articleDao = DaoFactory.CreateDao<IArticleDao>();

                Article article = articleDao.GetById(articleId);
                article.Flag1 = location.CountryFlag1;
                article.Flag2 = location.CountryFlag2;
                article.Flag3 = location.CountryFlag3;
                article.Flag4 = location.CountryFlag4;

                articleDao.Save(article);
            }
        }

        private void SaveProductUrlLocation(int productUrlId, GeoLocation location)
        {
            if (location != null)
            {
                IProductUrlDao productUrlDao = DaoFactory.CreateDao<IProductUrlDao>();

                ProductUrl productUrl = productUrlDao.GetById(productUrlId);
                productUrl.CountryFlag1 = location.CountryFlag1;
                productUrl.CountryFlag2 = location.CountryFlag2;
                productUrl.CountryFlag3 = location.CountryFlag3;
                productUrl.CountryFlag4 = location.CountryFlag4;

                productUrlDao.Save(productUrl);
            }
        }

        private void SaveProductVendorPriceLocation(int productVendorPriceId, GeoLocation location)
        {
            if (location != null)
            {
                IProductVendorPriceDao productVendorPriceDao = DaoFactory.CreateDao<IProductVendorPriceDao>();

                ProductVendorPrice productVendorPrice = productVendorPriceDao.GetById(productVendorPriceId);
                productVendorPrice.CountryFlag1 = location.CountryFlag1;
                productVendorPrice.CountryFlag2 = location.CountryFlag2;
                productVendorPrice.CountryFlag3 = location.CountryFlag3;
                productVendorPrice.CountryFlag4 = location.CountryFlag4;

                productVendorPriceDao.Save(productVendorPrice);
            }
        }

        private void SaveActionUrlLocation(int actionUrlId, GeoLocation location)
        {
            if (location != null)
            {
                IActionUrlDao actionUrlDao = DaoFactory.CreateDao<IActionUrlDao>();

                ActionUrl actionUrl = actionUrlDao.GetById(actionUrlId);
                actionUrl.Flag1 = location.CountryFlag1;
                actionUrl.Flag2 = location.CountryFlag2;
                actionUrl.Flag3 = location.CountryFlag3;
                actionUrl.Flag4 = location.CountryFlag4;

                actionUrlDao.Save(actionUrl);
            }
        }

        private void SaveContactLocation(int contactId, GeoLocation location)
        {
            if (location != null)
            {
                IContactDao _ContactDao = DaoFactory.CreateDao<IContactDao>();

                Contact contact = _ContactDao.GetById(contactId);
                contact.CountryFlag1 = location.CountryFlag1;
                contact.CountryFlag2 = location.CountryFlag2;
                contact.CountryFlag3 = location.CountryFlag3;
                contact.CountryFlag4 = location.CountryFlag4;

                _ContactDao.Save(contact);
            }
        }

        /// <summary>
        /// Gets a list of Countries for this Country Service.
        /// </summary>
        /// <returns>Returns a List of Countries.</returns>
        public CountryCollection GetCountries()
        {
            return DaoFactory.CreateDao<ICountryDao>().GetCountryCollection();
        }

        /// <summary>
        /// Gets a list of Countries for a comma delimited list of Country Ids.
        /// </summary>
        /// <param name="countryIds">comma delimited Country Ids</param>
        /// <returns>Returns a list of Countries.</returns>
        public CountryCollection GetCountries(string countryIds)
        {
            return DaoFactory.CreateDao<ICountryDao>().GetCountryCollection(countryIds);
        }

        /// <summary>
        /// Gets a list of regions for this Site
        /// </summary>
        /// <param name="siteId">The siteId for regions</param>
        /// <returns>Returns a List of Regions.</returns>
        public RegionCollection GetAllRegionsForSite(int siteId)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetAllRegionsForSite(siteId);
        }

        /// <summary>
        /// Method to return 1 country based on a countryId.
        /// </summary>
        /// <param name="countryId">Country unique Id</param>
        /// <returns>Returns a Country</returns>
        public Country GetCountry(int countryId)
        {
            return DaoFactory.CreateDao<ICountryDao>().GetById(countryId);
        }

        /// <summary>
        /// Method to return 1 Region based on a regionId.
        /// </summary>
        /// <param name="regionId">Region unique Id</param>
        /// <returns>Returns a Region</returns>
        public Region GetRegion(int regionId)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetById(regionId);
        }

        /// <summary>
        /// Gets a list of Regions for a given list of Comma Delimited Region Ids.<br />
        /// </summary>
        /// <param name="regionIds">Comma Delimited Region Ids</param>
        /// <returns>Returns a list of Regions</returns>
        public RegionCollection GetRegionsById(string regionIds)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetRegionsByIDList(regionIds);
        }

        /// <summary>
        /// Method to return 1 State based on a stateId.
        /// </summary>
        /// <param name="stateId">State unique Id</param>
        /// <returns>Returns a State</returns>

        public State GetState(int stateId)
        {
            return DaoFactory.CreateDao<IStateDao>().GetById(stateId);
        }

        /// <summary>
        /// Method to get the currency symbol based on a currencyId and countryId.
        /// </summary>
        /// <param name="currencyId">Currency unique Id</param>
        /// <param name="countryId">Country unique Id</param>
        /// <returns>Returns a Currency Symbol</returns>
        public string GetCurrencySymbol(int currencyId, int countryId)
        {
            // The international symbol is the default. The local symbol is used only when this
            // currency is marked as the primary currency of the given country. If no row matches,
            // including when the country has no currency rows, the international symbol is
            // returned.
            Currency currency = DaoFactory.CreateDao<ICurrencyDao>().GetById(currencyId);
            CountryToCurrencyCollection countryToCurrencyCollection = DaoFactory.CreateDao<ICountryToCurrencyDao>().GetCountryToCurrency(countryId);

            string symbol = currency.InternationalSymbol;

            foreach (CountryToCurrency countryToCurrency in countryToCurrencyCollection)
            {
                // Entries in the collection may be null and are skipped.
                if (countryToCurrency != null)
                {
                    if ((currencyId == countryToCurrency.CurrencyId) && (countryToCurrency.Primary))
                    {
                        symbol = currency.LocalSymbol;
                    }
                }
            }

            return symbol;
        }

        /// <summary>
        /// Gets the default Region based on the site location
        /// </summary>
        public Region GetDefaultRegion()
        {
            return DaoFactory.CreateDao<IRegionDao>().GetDefaultRegion();
        }
        #endregion
        #region Admin Methods
        /// <summary>
        /// Save Region information and RegionLocation
        /// </summary>
        /// <param name="region">Region object</param>
        /// <param name="regionLocations">Collection of region Locations</param>
        public void SaveRegionInformation(Region region, RegionLocationCollection regionLocations)
        {
            IRegionDao _RegionDao = DaoFactory.CreateDao<IRegionDao>();
            IRegionLocationDao _RegionLocationDao = DaoFactory.CreateDao<IRegionLocationDao>();

            // The region is saved first so that a new region has an Id before its locations point
            // at it. All old locations are then deleted and the given set is inserted. This
            // replaces the set as a whole, so an empty collection leaves the region with no
            // locations. The transaction keeps a partial replace from being committed.
            using (var scope = new TransactionScope())
            {
                _RegionDao.Save(region);
                _RegionLocationDao.DeleteRegionLocationsForRegion(region.Id);
                foreach (RegionLocation rl in regionLocations)
                {
                    // The region id is set on every location, so the ids passed in do not matter.
                    rl.RegionId = region.Id;
                    _RegionLocationDao.Save(rl);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Get the list of Regions for a site.
        /// </summary>
        /// <param name="siteId">Id of the site for which the Regions are to be
        /// retrieved.</param>
        /// <param name="pageSize">Number of records to fetch as part in a single page</param>
        /// <param name="pageIndex">Number of the page which need to be fetched.</param>
        /// <param name="sortBy">Column based on which sorting should be done</param>
        /// <param name="sortOrder">Order in which the records have to be sorted</param>
        /// <returns>Collection of Regions</returns>
        public RegionCollection GetAllRegionsForSite(int siteId, int pageSize,
            int pageIndex, string sortBy, string sortOrder)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetAllRegionsForSite(siteId, pageSize,
                pageIndex, sortBy, sortOrder);
        }

        /// <summary>
        /// To get Country object by Country ISO Code
        /// </summary>
        /// <param name="isoCode">Country ISOCode</param>
        public Country GetCountryByIsoCode(string isoCode)
        {
            return DaoFactory.CreateDao<ICountryDao>().GetCountryByIsoCode(isoCode);
        }

        /// <summary>
        /// Gets a list of States for this Service.
        /// </summary>
        /// <returns>Returns a List of States.</returns>
        public StateCollection GetStates()
        {
            return DaoFactory.CreateDao<IStateDao>().GetStateCollection();
        }

        /// <summary>
        /// Method to get the states of a country.
        /// </summary>
        public StateCollection GetStatesByCountryId(int countryId)
        {
            return DaoFactory.CreateDao<IStateDao>().GetStateCollectionByCountryId(countryId);
        }

        /// <summary>
        /// Save Region
        /// </summary>
        /// <param name="region">Region object</param>
        public void SaveRegion(Region region)
        {
            DaoFactory.CreateDao<IRegionDao>().Save(region);
        }

        /// <summary>
        /// To Save region Location
        /// </summary>
        /// <param name="regionLocation">REgionLocation</param>
        public void SaveRegionLocation(RegionLocation regionLocation)
        {
            DaoFactory.CreateDao<IRegionLocationDao>().Save(regionLocation);
        }


        /// <summary>
        /// To get list of Regions by Sites
        /// </summary>
        /// <param name="siteId">site Id</param>
        /// <returns>RegionCollection</returns>
        public RegionCollection GetRegionsBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetRegionCollectionBySiteId(siteId);
        }

        /// <summary>
        /// To get the list of Regions based on user specifications.
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <param name="pageSize">Number of records to be displayed per page</param>
        /// <param name="pageIndex">Page Index</param>
        /// <param name="sortBy">sort by</param>
        /// <param name="sortOrder">sort order</param>
        /// <returns>RegionCollection</returns>
        public RegionCollection GetRegionsList(int siteId, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetRegionsList(siteId, pageSize, pageIndex, sortBy, sortOrder);
        }

        /// <summary>
        /// Method to return 1 Region based on a regionId.
        /// </summary>
        /// <param name="regionId">Region unique Id</param>
        /// <returns>Returns a Region</returns>
        public Region GetRegionById(int regionId)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetById(regionId);
        }

        /// <summary>
        /// Method to return 1 country based on a country unique name.
        /// </summary>
        /// <param name="countryName">Country unique Name</param>
        /// <returns>Returns a Country</returns>
        public Country GetCountry(string countryName)
        {
            return DaoFactory.CreateDao<ICountryDao>().GetCountryLikeCountryName(countryName);
        }

        /// <summary>
        /// Fetch all the locations associated with regionId.
        /// </summary>
        /// <param name="regionId">Regionid</param>
        /// <returns>collection of RegionLocation</returns>
        public RegionLocationCollection GetLocationsForRegionId(int regionId)
        {
            return DaoFactory.CreateDao<IRegionLocationDao>().GetRegionLocationCollectionByRegionId(regionId);
        }

        /// <summary>
        /// get all the contentlocations associated with site if model of regionId modified
        /// </summary>
        /// <param name="contentCount">No of records to fetch</param>
        public ContentLocationCollection GetContentLocationsByModifiedRegions(int? siteId, int contentCount)
        {
            return DaoFactory.CreateDao<IContentLocationDao>().GetContentLocationsByModifiedRegions(siteId, contentCount);
        }

        /// <summary>
        /// The start and end indexes form a 1-based, inclusive window, as used by
        /// UpdateContentLocations.
        /// </summary>
        public ContentLocationCollection GetContentLocationsByModifiedRegions(string regionIds, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IContentLocationDao>().GetContentLocationsByModifiedRegions(regionIds, startIndex, endIndex) ;
        }

        public ContentLocationCollection GetContentLocations(LocationType locationType, int locationId)
        {
            return DaoFactory.CreateDao<IContentLocationDao>().GetContentLocations(locationType, locationId);
        }

        /// <summary>
        /// Delete all the ContentLocations for a site
        /// </summary>
        /// <param name="siteId">Id of the site for which the Content locations are to be deleted.</param>
        public void DeleteContentLocationBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IContentLocationDao>().DeleteContentLocations(siteId);
        }

        /// <summary>
        /// Save method to save Country data
        /// </summary>
        /// <param name="country">Country to be saved</param>        
        public void SaveCountry(Country country)
        {
            DaoFactory.CreateDao<ICountryDao>().Save(country);
        }

        /// <summary>
        /// update contentlocations in batch
        /// </summary>
        /// <param name="regionIds">List of regionIds for which contentlocations are updated</param>
        /// <param name="batchSize">No of contentlocations to be saved in each batch</param>
        public void UpdateContentLocations(string regionIds, int batchSize)
        {
            // Sentinel key that marks the state before any group has started.
            const ContentType BlankContentType = ContentType.None;
            const int BlankContentId = 0;

            int startIndex = 1;
            int endIndex = batchSize;

            ContentLocationCollection orderedContentLocations = GetContentLocationsByModifiedRegions(regionIds, startIndex, endIndex);
            // The group being gathered carries over into the next window, so a content whose rows
            // straddle a window boundary is saved once, with all its rows.
            ContentType contentType = BlankContentType;
            int contentId = BlankContentId;
            var contentLocations = new ContentLocationCollection();

            // Each pass handles one window of rows. The windows are 1-based and inclusive, so with
            // batchSize 100 they run 1–100, then 101–200, and so on. The loop stops at the first
            // empty window.
            while (orderedContentLocations.Count > 0)
            {
                //
                // Processes the ordered resultset using common accumulator for(LIST) patter to save resources
                //
                foreach (ContentLocation contentLocation in orderedContentLocations)
                {
                    // The loop assumes the rows arrive sorted by content type and content id, so
                    // all rows for one piece of content sit next to each other. A row that differs
                    // from the current key closes the group before it and starts a new one.
                    if ((contentLocation.ContentType == contentType) && (contentLocation.ContentId == contentId))
                    {
                        contentLocations.Add(contentLocation);
                    }
                    else
                    {
                        // The first row never matches the blank key unless a row really has type
                        // None and id 0. This check keeps that first switch from saving an empty
                        // group.
                        if (contentLocations.Count > 0)
                        {
                            // An empty deleted collection is passed, so this recompute deletes
                            // nothing and writes no sync records. It only re-saves the rows and
                            // rewrites the content's country flags.
                            SaveContentLocations(contentType, contentId, contentLocations, new ContentLocationCollection());
                        }

                        //
                        // Restarts with new accumulator
                        //
                        contentType = contentLocation.ContentType;
                        contentId = contentLocation.ContentId;
                        
                        // The accumulator is cleared and reused rather than replaced. This works
                        // because the group was already fully saved by the call above.
                        contentLocations.Clear();
                        contentLocations.Add(contentLocation);
                    }
                }

                // Move to the next window. For example, with batchSize 50 the window after 51–100
                // is 101–150.
                startIndex = endIndex + 1;
                endIndex += batchSize;
                orderedContentLocations = GetContentLocationsByModifiedRegions(regionIds, startIndex, endIndex);
            }

            //
            // Saves the contentLoactions for the last ContentType and ContentId
            //
            if (contentLocations.Count > 0)
            {
                SaveContentLocations(contentType, contentId, contentLocations, new ContentLocationCollection());
            }
        }


        /// <summary>
        /// get list of regions which are updated modified date greater than last indexed date for the site
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <param name="modifiedDate">Last indexed date of site</param>
        /// <returns>List of Regions</returns>
        public RegionCollection GetRegionsByModifiedDate(int? siteId, DateTime? modifiedDate)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetRegionsBySiteIdAndModifiedDate(siteId, modifiedDate);
        }

        /// <summary>
        /// Fetches the Content Locations for a given ContentType, ContentId and Locationtye and and Location Id
        /// </summary>
        /// <param name="contentType">Content type for the loactions</param>
        /// <param name="contentIds">comma delimiated list of Content Ids</param>
        /// <param name="locationType">The location type that is being fetched</param>
        /// <param name="locationId">The locations id</param>
        public ContentLocationCollection GetContentLocations(ContentType contentType, string contentIds, 
                                                             LocationType locationType, int locationId)
        {
            return DaoFactory.CreateDao<IContentLocationDao>().GetContentLocations(contentType, contentIds, 
                                                             locationType, locationId);
        }

        /// <summary>
        /// Deletes content locations for given content Type and Id
        /// </summary>
        /// <param name="contentType">content type to delete locations</param>
        /// <param name="contentId">content id to get locatiions to be deleted</param>
        public void DeleteContentLocations(ContentType contentType, int contentId)
        {
            // The rows are read before the bulk delete, because afterwards their ids are needed
            // for the sync log and can no longer be read.
            IRapidDeletedMasterDataDao rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
            ContentLocationCollection contentLocations = GetContentLocations(contentType, contentId);

            DaoFactory.CreateDao<IContentLocationDao>().DeleteContentLocations(contentType, contentId);

            //
            // Save in RapidDeletedMasterData for master data sync
            //
            foreach (ContentLocation contentLocation in contentLocations)
            {
                rapidDeletedMasterDataDao.Save(new RapidDeletedMasterData(contentLocation.Id, MasterDataSyncContentType.ContentLocation));
            }
        }

        /// <summary>
        /// Returns the minimum Id for the ContentLocations
        /// </summary>
        /// <param name="contentLocations">collection of ContentLocations</param>
        /// <returns>minimum contentlocationId</returns>
        public int GetContentLocationMinId(ContentLocationCollection contentLocations)
        {
            // Returns an id lower than every id in the collection, and never zero or above. New
            // unsaved rows can then take temporary negative ids that clash neither with stored ids
            // nor with each other. An empty collection gives -1. Ids {5, 8} give -5, which is
            // below the smallest id of 5. Ids {-3, 4} give -4.
            int contentLocationId;
            if (contentLocations.Count == 0)
            {
                contentLocationId = -1;
            }
            else
            {
                int minId = contentLocations.Min<ContentLocation>(l => l.Id);
                // Manage negative or zero id
                if (minId > 0)
                {
                    contentLocationId = -1 * minId;
                }
                else
                {
                    contentLocationId = minId - 1;
                }
            }

            return contentLocationId;
        }

        /// <summary>
        /// Creates a cloned collection of the ContentLocations submitted with new Ids
        /// </summary>
        /// <param name="contentLocationsToClone">ContentLocations to be cloned</param>
        /// <returns>cloned collection of ContentLocations</returns>
        public ContentLocationCollection CloneContentLocations(ContentLocationCollection contentLocationsToClone)
        {
            var contentLocations = new ContentLocationCollection();
            foreach (ContentLocation contentLocationToClone in contentLocationsToClone)
            {
                var contentLocation = new ContentLocation();
                // The id is computed from the collection being built, not the source, so the
                // clones get -1, -2, -3 and so on in order. Each call rescans the whole new
                // collection, so cloning n rows costs about n²/2 comparisons.
                contentLocation.Id = GetContentLocationMinId(contentLocations);
                contentLocation.ContentId = contentLocationToClone.ContentId;
                contentLocation.ContentType = contentLocationToClone.ContentType;
                contentLocation.LocationType = contentLocationToClone.LocationType;
                contentLocation.LocationId = contentLocationToClone.LocationId;
                contentLocation.Exclude = contentLocationToClone.Exclude;
                contentLocation.SiteId = contentLocationToClone.SiteId;

                contentLocations.Add(contentLocation);
            }

            return contentLocations;
        }

        /// <summary>
        /// To get the comma separated locations associated to a product review
        /// </summary>
        /// <param name="contentLocations">Content locations for a product review</param>
        /// <returns>Comma separated locations</returns>
        public string GetLocationsString(ContentLocationCollection contentLocations)
        {
            var result = new StringBuilder();
            const string Excluded = " (Excluded)";

            // Included locations come first, because false sorts before true. OrderBy is stable,
            // so the original order is kept within each group.
            foreach (var cl in contentLocations.OrderBy(cl => cl.Exclude))
            {
                switch (cl.LocationType)
                {
                    case LocationType.Country:

                        var country = GetCountry(cl.LocationId);

                        // Ids that resolve to nothing are skipped silently, and so are location
                        // types without a case below.
                        if (country != null)
                        {
                            result.Append(country.Name + (cl.Exclude ? Excluded : string.Empty) + ", ");
                        }
                        break;

                    case LocationType.Region:

                        var region = GetRegion(cl.LocationId);

                        if (region != null)
                        {
                            result.Append(region.Name + (cl.Exclude ? Excluded : string.Empty) + ", ");
                        }
                        break;

                    case LocationType.State:

                        var state = GetState(cl.LocationId);

                        if (state != null)
                        {
                            result.Append(state.Name + (cl.Exclude ? Excluded : string.Empty) + ", ");
                        }
                        break;
                }
            }

            // Every entry ends with ", ", so the last two characters are trimmed. With no entries
            // the length is 0 and the result is an empty string. For example, "France, Spain
            // (Excluded), " becomes "France, Spain (Excluded)".
            if (result.Length > 2)
            {
                result.Remove(result.Length - 2, 2);
            }

            return result.ToString();
        }

        /// <summary>
        /// Gets the location name
        /// </summary>
        /// <param name="locationType">location type</param>
        /// <param name="locationId">location id</param>
        /// <returns>Location name</returns>
        public string GetLocationName(LocationType locationType, int locationId)
        {
            // An unknown id or an unhandled location type gives an empty string, not null.
            string result = string.Empty;

            switch (locationType)
            {
                case LocationType.Country:

                    var country = GetCountry(locationId);

                    if (country != null)
                    {
                        result = country.Name;
                    }
                    break;

                case LocationType.Region:

                    var region = GetRegion(locationId);

                    if (region != null)
                    {
                        result = region.Name;
                    }
                    break;

                case LocationType.State:

                    var state = GetState(locationId);

                    if (state != null)
                    {
                        result = state.Name;
                    }
                    break;
            }

            return result;
        }
                
        /// <summary>
        /// returns the countries to be updated
        /// </summary>
        public CountryCollection GetUpdatedCountries(int limit)
        {
            return DaoFactory.CreateDao<ICountryDao>().GetUpdatedCountries(limit);
        }

        /// <summary>
        /// returns the regions to be updated
        /// </summary>
        public RegionCollection GetUpdatedRegions(int limit)
        {
            return DaoFactory.CreateDao<IRegionDao>().GetUpdatedRegions(limit);
        }

        /// <summary>
        /// updates the ContentModified flag for the regions
        /// </summary>
        public void UpdateModifiedStatusOfRegions(string regionIds, bool contentModified)
        {
            DaoFactory.CreateDao<IRegionDao>().UpdateModifiedStatusOfRegions(regionIds, contentModified);
        }

        /// <summary>
        /// updates the ContentModified flag for the countries
        /// </summary>
        public void UpdateModifiedStatusOfCountries(string countryIds, bool contentModified)
        {
            DaoFactory.CreateDao<ICountryDao>().UpdateModifiedStatusOfCounties(countryIds, contentModified);
        }

        /// <summary>
        /// returns the ContentLocations to be updated
        /// </summary>
        public ContentLocationCollection GetUpdatedContentLocations(int limit)
        {
            return DaoFactory.CreateDao<IContentLocationDao>().GetUpdatedContentLocations(limit);
        }

        /// <summary>
        /// updates the ContentModified flag for the ContentLocations
        /// </summary>
        public void UpdateModifiedStatusOfContentLocations(string contentLocationIds, bool contentModified)
        {
            DaoFactory.CreateDao<IContentLocationDao>().UpdateModifiedStatusOfContentLocations(contentLocationIds, contentModified);
        }

        #endregion
    }
}
