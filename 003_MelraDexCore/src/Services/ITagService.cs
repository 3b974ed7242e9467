/*
 * Declares tag storage: tags, the ContentTag that links a piece of content to its tags, and
 * TagInformation. Tags are found by id, by content, by name, or by a name fragment within a site.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    public interface ITagService
    {
        void AddContentTag(ContentTag contentTag);
        void AddTag(Tag tag);
        void AddTagInformation(TagInformation tagInfo);
        void DeleteContentTags(int siteId);
        void DeleteTag(int tagId);
        void DeleteTags(int siteId);
        ContentTag GetContentTag(int contentTagId);
        ContentTag GetContentTag(ContentType contentType, int contentId);
        Tag GetTag(int tagId);
        Tag GetTag(int siteId, ContentType contentType, int contentId, string tagName);
        TagInformation GetTagInformation(ContentType contentType, int contentId);
        TagCollection GetTags(int contentTagId);
        TagCollection GetTags(ContentType contentType, int contentId);
        /// <summary>
        /// Both name-fragment searches cap their results with selectLimit; the Distinct variant
        /// below has the same parameters.
        /// </summary>
        TagCollection GetTagsBySiteIdLikeTagName(int siteId, string term, int selectLimit);
        TagCollection GetTagsByTagName(string tagName);
        void SaveTag(Tag tag);
        TagCollection GetDistinctTagsBySiteIdLikeTagName(int siteId, string term, int selectLimit);
        /// <summary>
        /// The argument order is pageIndex then pageSize, the reverse of every other paged lookup
        /// in these interfaces; both are int, so a swap still compiles.
        /// </summary>
        TagCollection GetTagsBySiteIdWithPaging(int siteId, int pageIndex, int pageSize);
    }
}
