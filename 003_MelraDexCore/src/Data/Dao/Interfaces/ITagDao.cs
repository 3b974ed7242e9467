using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Implementations;
using System.Collections.Generic;
using MelraDex.Core.Caching;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface ITagDao : IDao<Tag>
    {
        /// <summary>
        /// Returns the tags linked to one content tag id.
        /// </summary>
        TagCollection GetTags(int contentTagId);
        /// <summary>
        /// Returns the tags whose name matches tagName, across all sites.
        /// </summary>
        TagCollection GetTags(string tagName);
        /// <summary>
        /// Deletes all tags for the site Id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        [ClearCache(false)]
        void DeleteTags(int siteId);
        /// <summary>
        /// Returns one tag on one content item in a site, looked up by its name, so a name is
        /// expected to be unique per content item.
        /// </summary>
        Tag GetTag(int siteId, ContentType contentType, int contentId, string tagName);

        /// <summary>
        /// Deletes all tags for a public user.
        /// </summary>
        /// <param name="publicUserId">The user id.</param>
        [ClearCache(false)]
        void DeleteTagsByPublicUserId(int publicUserId);

        /// <summary>
        /// Gets the tags by site id.
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="term"></param>
        /// <param name="selectLimit"></param>
        TagCollection GetTagsBySiteIdLikeTagName(int siteId, string term, int selectLimit);

        /// <summary>
        /// Gets the distinct tags by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="term"></param>
        /// <param name="selectLimit"></param>
        /// <returns></returns>
        TagCollection GetDistinctTagsBySiteIdLikeTagName(int siteId, string term, int selectLimit);

        /// <summary>
        /// Gets the tags by site id with paging.
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        TagCollection GetTagsBySiteIdWithPaging(int siteId, int pageIndex, int pageSize);

        /// <summary>
        /// Gets the tags by content ids and content type.
        /// </summary>
        /// <param name="contentIds">The content ids.</param>
        /// <param name="contentType">Type of the content.</param>
        /// <returns>TagCollection</returns>
        Dictionary<int, TagCollection> GetTagsByContentIds(string contentIds, ContentType contentType);
    }
}
