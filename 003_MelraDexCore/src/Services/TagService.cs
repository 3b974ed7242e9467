/*
 * Stores and reads tags and content tags through DAOs that DaoFactory creates on each call, and
 * most methods pass their arguments on unchanged. A content tag is looked up by content type and
 * content id, and each tag points back to it through ContentTagId. AddTagInformation saves a
 * content tag and its tags together inside one transaction scope. The lookups by content type and
 * id first find the content tag, and they return an empty collection when there is none.
 */
using System.Collections.Generic;
using System.Transactions;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    public class TagService : ServiceBase, ITagService
    {
        /// <summary>
        /// Makes the same DAO Save call as SaveTag; AddTagInformation calls it once for each tag.
        /// </summary>
        public void AddTag(Tag tag)
        {
            DaoFactory.CreateDao<ITagDao>().Save(tag);
        }

        public void AddContentTag(ContentTag contentTag)
        {
            DaoFactory.CreateDao<IContentTagDao>().Save(contentTag);
        }

        public void AddTagInformation(TagInformation tagInfo)
        {
            // The saves below run under the ambient transaction. If any of them throws, Complete
            // is never reached, and disposing the scope rolls back the work that enlisted in it.
            using (TransactionScope scope = new TransactionScope())
            {
                // The content tag is saved before its tags, so each tag's ContentTagId comes from
                // Content.Id as it stands after that save.
                AddContentTag(tagInfo.Content);
                foreach (var tag in tagInfo.Tags)
                {
                    // Replaces any ContentTagId the tag already had. For example, with Content.Id
                    // 7 and three tags, all three are saved with ContentTagId 7.
                    tag.ContentTagId = tagInfo.Content.Id;
                    AddTag(tag);
                }
                // Without this call the scope rolls back on disposal, even when every save
                // succeeded.
                scope.Complete();
            }
        }

        /// <summary>
        /// When no content tag exists, tags stays an empty collection and is still passed to
        /// AddRange, while Content is set to null.
        /// </summary>
        public TagInformation GetTagInformation(ContentType contentType, int contentId)
        {
            var contentTag = DaoFactory.CreateDao<IContentTagDao>().GetContentTag(contentType, contentId);

            TagCollection tags = new TagCollection();

            if (contentTag != null)
            {
                // The empty placeholder is replaced only when a content tag was found.
                tags = DaoFactory.CreateDao<ITagDao>().GetTags(contentTag.Id);
            }

            TagInformation tagInformation = new TagInformation { Content = contentTag };
            tagInformation.Tags.AddRange(tags);

            return tagInformation;
        }

        public TagCollection GetTags(ContentType contentType, int contentId)
        {
            var contentTag = DaoFactory.CreateDao<IContentTagDao>().GetContentTag(contentType, contentId);

            // Returns an empty collection instead of null when no content tag matches, so callers
            // can enumerate the result without checking for null.
            if (contentTag != null)
            {
                return GetTags(contentTag.Id);
            }
            
            return new TagCollection();
        }

        /// <summary>
        /// Takes a content tag id, not a tag id; GetTag(int) is the method that looks up one tag by
        /// its own id.
        /// </summary>
        public TagCollection GetTags(int contentTagId)
        {
            return DaoFactory.CreateDao<ITagDao>().GetTags(contentTagId);
        }

        public ContentTag GetContentTag(ContentType contentType, int contentId)
        {
            return DaoFactory.CreateDao<IContentTagDao>().GetContentTag(contentType, contentId);
        }

        public TagCollection GetTagsByTagName(string tagName)
        {
            return DaoFactory.CreateDao<ITagDao>().GetTags(tagName);
        }

        public ContentTag GetContentTag(int contentTagId)
        {
            return DaoFactory.CreateDao<IContentTagDao>().GetById(contentTagId);
        }

        public Tag GetTag(int tagId)
        {
            return DaoFactory.CreateDao<ITagDao>().GetById(tagId);
        }

        public void SaveTag(Tag tag)
        {
            DaoFactory.CreateDao<ITagDao>().Save(tag);
        }

        public void DeleteTag(int tagId)
        {
            DaoFactory.CreateDao<ITagDao>().DeleteById(tagId);
        }

        /// <summary>
        /// Deletes tags by site id, and DeleteContentTags below does the same for content tags.
        /// This class does not tie the two calls together in one transaction.
        /// </summary>
        public void DeleteTags(int siteId)
        {
            DaoFactory.CreateDao<ITagDao>().DeleteTags(siteId);
        }

        public void DeleteContentTags(int siteId)
        {
            DaoFactory.CreateDao<IContentTagDao>().DeleteContentTags(siteId);
        }

        public Tag GetTag(int siteId, ContentType contentType, int contentId, string tagName)
        {
            return DaoFactory.CreateDao<ITagDao>().GetTag(siteId, contentType, contentId, tagName);
        }

        public TagCollection GetTagsBySiteIdLikeTagName(int siteId, string term, int selectLimit)
        {
            return DaoFactory.CreateDao<ITagDao>().GetTagsBySiteIdLikeTagName(siteId, term, selectLimit);
        }

        /// <summary>
        /// Differs from GetTagsBySiteIdLikeTagName only in the DAO method it calls; selectLimit
        /// goes to the DAO unchanged.
        /// </summary>
        public TagCollection GetDistinctTagsBySiteIdLikeTagName(int siteId, string term, int selectLimit)
        {
            return DaoFactory.CreateDao<ITagDao>().GetDistinctTagsBySiteIdLikeTagName(siteId, term, selectLimit);
        }

        /// <summary>
        /// pageIndex and pageSize go to the DAO unchanged, so that method decides where indexing
        /// starts and what happens when they are out of range.
        /// </summary>
        public TagCollection GetTagsBySiteIdWithPaging(int siteId, int pageIndex, int pageSize)
        {
            return DaoFactory.CreateDao<ITagDao>().GetTagsBySiteIdWithPaging(siteId, pageIndex, pageSize);
        }
    }
}
