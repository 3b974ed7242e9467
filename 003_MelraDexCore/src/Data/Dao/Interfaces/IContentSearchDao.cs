using System.Collections.Generic;
using System.Collections.Specialized;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Exposes methods to execute search query.
    /// </summary>
    public interface IContentSearchDao : IDao<ContentSearchResult>
    {
        /// <summary>
        /// Gets the content search results for a particular site person and search query.
        /// </summary>
        /// <param name="siteId">The id of the site for which search is to be done.</param>
        /// <param name="searchFor">The text for which search is to be done.</param>
        /// <param name="numberOfResultsToRetrieve">The total number of results to be retrieved.</param>
        /// <param name="targetContentType">The content type based on which search results are to be isolated.</param>
        ContentSearchResultCollection SearchContent(int siteId, string searchFor, int numberOfResultsToRetrieve, ContentType targetContentType);

        /// <summary>
        /// Gets the list of search results in a dictionary format containing content id as key and value as object[] containing properties selected by content picker's select criteria.
        /// </summary>
        ContentPickerResultInformation GetContentPickerSearchResults(string query, StringCollection columns);

        /// <summary>
        /// Gets all the contents based on the search query fired for contents without associated content criteria.
        /// </summary>
        /// <returns>List of articles</returns>
        ContentPickerResultInformation GetContentPickerBrowseResults(string query, StringCollection columns);

        /// <summary>
        /// Gets the list of search results in a dictionary format containing content id as key and 
        /// value as object array containing properties selected by content picker's select criteria.
        /// </summary>
        /// <param name="query">The query to be executed.</param>
        Dictionary<string, string> GetContentPickerDropDownResults(string query, string keyColumn, string valueColumn);
    }
}
