using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="ContentLocation" /> objects.
    /// </summary>
    public interface IContentLocationDao : IDao<Entities.ContentLocation>
    {
        /// <summary>
        /// Gets the list of locations for a particular content id.
        /// </summary>
        /// <param name="contentType">The type of the content.</param>
        /// <param name="contentId">The id of the content for which locations are to be retrieved.</param>
        /// <returns>The list of locations for a particular content id.</returns>
        ContentLocationCollection GetContentLocations(Entities.ContentType contentType, int contentId);

        /// <summary>
        /// Deletes the content locations for a particular contentId
        /// </summary>
        /// <param name="contentType">The type of the content.</param>
        /// <param name="contentId">The id of the content for which locations are to be deleted.</param>
        void DeleteContentLocations(Entities.ContentType contentType, int contentId);

        /// <summary>
        /// Gets the content with recently modified regions
        /// </summary>
        /// <param name="siteId">The id of the site for which contents are to be retrieved.</param>
        /// <param name="contentCount">The number of contents to be retrieved.</param>
        /// <returns>The list of content with recently modified regions</returns>
        ContentLocationCollection GetContentLocationsByModifiedRegions(int? siteId, int contentCount);

        /// <summary>
        /// Gets the content with recently modified regions
        /// </summary>
        /// <param name="regionIds">The id of the regions which are modified.</param>
        /// <param name="startIndex">The start index for the content to fetc</param>
        /// <param name="endIndex">The end index for the content to fetch</param>
        /// <returns>The list of content with recently modified regions</returns>
        ContentLocationCollection GetContentLocationsByModifiedRegions(string regionIds, int startIndex, int endIndex);

        /// <summary>
        /// Deletes the content locations for a particular site.
        /// </summary>
        /// <param name="siteId">The id of the site for which content locations are to be retrieved.</param>
        void DeleteContentLocations(int siteId);

        /// <summary>
        /// Gets the list of content locations which match given location type and contains given target location
        /// </summary>
        /// <param name="locationType">Location type</param>
        /// <param name="locationId">Target location</param>
        /// <returns>Collection of content locations which match given location type and contains given target location</returns>
        ContentLocationCollection GetContentLocations(Entities.LocationType locationType, int locationId);

        /// <summary>
        /// Gets the list of locations for a particular content id.
        /// </summary>
        /// <param name="contentType">The type of the content.</param>
        /// <param name="contentIds">The ids of the content for which locations are to be retrieved.</param>
        /// <returns>The list of locations for a particular content id.</returns>
        ContentLocationCollection GetContentLocations(Entities.ContentType contentType, string contentIds);

        /// <summary>
        /// Gets the list of locations for a particular content type, content id type and location type.
        /// </summary>
        /// <param name="contentType">The type of the content.</param>
        /// <param name="contentIds">The ids of the content for which locations are to be retrieved.</param>
        /// <param name="locationType">The type of the location.</param>
        /// <param name="locationId">The id of the location.</param>
        /// <returns>The list of locations for a particular content id.</returns>
        ContentLocationCollection GetContentLocations(Entities.ContentType contentType, string contentIds, Entities.LocationType locationType, int locationId);

        /// <summary>
        /// Returns at most limit content locations flagged as modified, for batch processing; pair
        /// each batch with UpdateModifiedStatusOfContentLocations so the same rows are not returned
        /// again.
        /// </summary>
        ContentLocationCollection GetUpdatedContentLocations(int limit);
        /// <summary>
        /// Sets the modified flag on the given ids, passed as one delimited string; pass false
        /// after processing a batch from GetUpdatedContentLocations, or the next call returns those
        /// rows again.
        /// </summary>
        void UpdateModifiedStatusOfContentLocations(string contentLocationIds, bool contentModified);
    }
}
