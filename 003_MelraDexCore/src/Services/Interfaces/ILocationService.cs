using System;
using System.Web.Security;
using System.Data.Common;
using System.Xml.Xsl;
using System.Security.Principal;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Services.Interfaces
{
    /// <summary>
    /// Service contract for geographic data, covering countries, states, regions, currency symbols
    /// and the locations attached to content. Save methods that take both an updated collection and
    /// a deleted collection apply the two sets in a single call. The overload with only a content
    /// id returns a GeoLocation, while the overload that also takes a content type returns nothing.
    /// Sync support is done in two steps: the GetUpdated methods each return up to limit records,
    /// and the matching UpdateModifiedStatus methods then take the processed ids as one comma
    /// separated string and set or clear their modified flag. For example, GetUpdatedRegions(100)
    /// followed by UpdateModifiedStatusOfRegions with the returned ids and false clears the flag on
    /// those regions only. A nullable site id on the modified region and content location queries
    /// lets a caller pass no site.
    /// </summary>
    public interface ILocationService
    {
        /// <summary>
        /// Gets the> specified location type.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <returns></returns>
        ContentLocationCollection GetContentLocations(ContentType contentType, int contentId);

        /// <summary>
        /// Deletes the> specified location type id.
        /// </summary>
        /// <param name="contentLocationId">The content location id.</param>
        void DeleteContentLocation(int contentLocationId);

        /// <summary>
        /// Saves the> supplied location type.
        /// </summary>
        /// <param name="contentLocation">The content location.</param>
        void SaveContentLocation(ContentLocation contentLocation);

        /// <summary>
        /// Saves the> content locations.
        /// </summary>
        /// <param name="updatedLocations">The updated locations.</param>
        /// <param name="deletedLocations">The deleted locations.</param>
        void SaveContentLocations(ContentLocationCollection updatedLocations, ContentLocationCollection deletedLocations);

        /// <summary>
        /// Saves the> content locations.
        /// </summary>
        /// <param name="contentId">Combination of ContentId and ContentType</param>
        /// <param name="updatedLocations">The updated locations.</param>
        /// <param name="deletedLocations">The deleted locations</param>
        GeoLocation SaveContentLocations(int contentId, ContentLocationCollection updatedLocations, ContentLocationCollection deletedLocations);

        /// <summary>
        /// Saves the> content locations.
        /// </summary>
        /// <param name="contentType">Type of the content.</param>
        /// <param name="contentId">The content id.</param>
        /// <param name="updatedLocations">The updated locations.</param>
        /// <param name="deletedLocations">The deleted locations</param>
        void SaveContentLocations(ContentType contentType, int contentId, ContentLocationCollection updatedLocations, ContentLocationCollection deletedLocations);

        /// <summary>
        /// Gets the> countries.
        /// </summary>
        /// <returns></returns>
        CountryCollection GetCountries();

        /// <summary>
        /// Gets the> all regions for site.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        RegionCollection GetAllRegionsForSite(int siteId);

        /// <summary>
        /// Gets the> country.
        /// </summary>
        /// <param name="countryId">The country id.</param>
        /// <returns></returns>
        Country GetCountry(int countryId);

        /// <summary>
        /// Gets the> region.
        /// </summary>
        /// <param name="regionId">The region id.</param>
        /// <returns></returns>
        Region GetRegion(int regionId);

        /// <summary>
        /// Gets the> state.
        /// </summary>
        /// <param name="stateId">The state id.</param>
        /// <returns></returns>
        State GetState(int stateId);

        /// <summary>
        /// Gets the currency symbol.
        /// </summary>
        /// <param name="currencyId">The currency id.</param>
        /// <param name="countryId">The country id.</param>
        /// <returns></returns>
        string GetCurrencySymbol(int currencyId, int countryId);

        /// <summary>
        /// Gets the> default region.
        /// </summary>
        /// <returns></returns>
        Region GetDefaultRegion();

        /// <summary>
        /// Saves the> region information.
        /// </summary>
        /// <param name="region">The region.</param>
        /// <param name="regionLocations">The region locations.</param>
        void SaveRegionInformation(Region region, RegionLocationCollection regionLocations);

        /// <summary>
        /// Gets the> country by iso code.
        /// </summary>
        /// <param name="isoCode">The iso code.</param>
        /// <returns></returns>
        Country GetCountryByIsoCode(string isoCode);

        /// <summary>
        /// Gets the> region by id.
        /// </summary>
        /// <param name="regionId">The region id.</param>
        /// <returns></returns>
        Region GetRegionById(int regionId);

        /// <summary>
        /// Gets the> regions list.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <param name="sortBy">The sort by.</param>
        /// <param name="sortOrder">The sort order.</param>
        /// <returns></returns>
        RegionCollection GetRegionsList(int siteId
                                        , int pageSize
                                        , int pageIndex
                                        , string sortBy
                                        , string sortOrder);

        /// <summary>
        /// Gets the> regions by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        RegionCollection GetRegionsBySiteId(int siteId);

        /// <summary>
        /// Saves the> region location.
        /// </summary>
        /// <param name="regionLocation">The region location.</param>
        void SaveRegionLocation(RegionLocation regionLocation);

        /// <summary>
        /// Saves the> specified region.
        /// </summary>
        /// <param name="region">The region.</param>
        void SaveRegion(Region region);

        /// <summary>
        /// Gets the> states by country id.
        /// </summary>
        /// <param name="countryId">The country id.</param>
        /// <returns></returns>
        StateCollection GetStatesByCountryId(int countryId);

        /// <summary>
        /// Gets the> states.
        /// </summary>
        /// <returns></returns>
        StateCollection GetStates();

        /// <summary>
        /// Gets the country.
        /// </summary>
        /// <param name="countryName">Name of the country.</param>
        /// <returns>Country Entity Object</returns>
        Country GetCountry(string countryName);

        /// <summary>
        /// Gets the locations for region id.
        /// </summary>
        /// <param name="regionId">The region id.</param>
        /// <returns></returns>
        RegionLocationCollection GetLocationsForRegionId(int regionId);
        
        /// <summary>
        /// Gets the ContentLocations of modified regions
        /// </summary>
        /// <param name="siteId">The siteId value.</param>
        /// <param name="contentCount">The number of records to be returned.</param>
        /// <returns></returns>
        ContentLocationCollection GetContentLocationsByModifiedRegions(int? siteId, int contentCount);

        /// <summary>
        /// Deletes the content location by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteContentLocationBySiteId(int siteId);

        /// <summary>
        /// Gets the content locations.
        /// </summary>
        /// <param name="locationType">Type of the location.</param>
        /// <param name="locationId">The location id.</param>
        /// <returns></returns>
        ContentLocationCollection GetContentLocations(LocationType locationType, int locationId);

        /// <summary>
        /// Saves the country.
        /// </summary>
        /// <param name="country">The country.</param>
        void SaveCountry(Country country);       

        /// <summary>
        /// Gets the Regions modified in provided date range
        /// </summary>
        /// <param name="siteId">The site Id</param>
        /// <param name="modifiedDate">Date Range</param>
        /// <returns>The collection of region</returns>
        RegionCollection GetRegionsByModifiedDate(int? siteId, DateTime? modifiedDate);

        /// <summary>
        /// Gets the Updated Countries
        /// </summary>
        /// <param name="limit">Number of records to retrieve</param>
        /// <returns>Countries</returns>
        CountryCollection GetUpdatedCountries(int limit);

        /// <summary>
        /// Gets the Updated Regions
        /// </summary>
        /// <param name="limit">Number of records to retrieve</param>
        /// <returns>Regions</returns>
        RegionCollection GetUpdatedRegions(int limit);

        /// <summary>
        /// Updates the modified status of regions.
        /// </summary>
        /// <param name="regionIds">The region ids.</param>
        /// <param name="contentModified">if set to <c>true</c> [content modified].</param>
        void UpdateModifiedStatusOfRegions(string regionIds, bool contentModified);

        /// <summary>
        /// Updates the modified status of countries.
        /// </summary>
        /// <param name="countryIds">The country ids.</param>
        /// <param name="contentModified">if set to <c>true</c> [content modified].</param>
        void UpdateModifiedStatusOfCountries(string countryIds, bool contentModified);

        /// <summary>
        /// Gets the Updated Content locations
        /// </summary>
        /// <param name="limit">Number of records to retrieve</param>
        /// <returns>Content Locations</returns>
        ContentLocationCollection GetUpdatedContentLocations(int limit);

        /// <summary>
        /// Updates the modified status of content locations.
        /// </summary>
        /// <param name="contentLocationIds">The content location ids.</param>
        /// <param name="contentModified">if set to <c>true</c> [content modified].</param>
        void UpdateModifiedStatusOfContentLocations(string contentLocationIds, bool contentModified);
    }
}
