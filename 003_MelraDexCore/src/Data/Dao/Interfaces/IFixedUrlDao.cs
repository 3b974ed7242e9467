/*
 * Declares the FixedUrl data access contract over IDao. It covers lookups of one fixed URL by its
 * text or by content type and id, paged lists per content kind for a site, and batch lookups that
 * take their ids as one string. It also declares deletes and an article update that carry
 * ClearCache(false). The paged readers take a site id with startIndex and endIndex, so callers
 * page each content kind separately.
 */
using System.Collections.Generic;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IFixedUrlDao: IDao<FixedUrl>
    {
        FixedUrl GetFixedUrl(string url);

        /// <summary>
        /// Overload of the text lookup that keys on a content type and id instead of the URL
        /// string.
        /// </summary>
        FixedUrl GetFixedUrl(ContentType contentType, int contentId);

        [ClearCache(false)]
        void ChangeArticleFixedUrlByPageIdSiteId(int pageId, int siteId, int templateId);
     
        [ClearCache(false)]
        void DeleteFixedUrlListBySiteId(int siteId);
     
        [ClearCache(false)]
        void DeleteFixedUrlBySiteIdContentTypeContentId(int siteId, ContentType contentType, int contentId);
      
        [ClearCache(false)]
        void DeleteFixedUrlByContentTypeContentId(ContentType contentType, int contentId);
   
        /// <summary>
        /// Each of the nine readers from here on has the same shape, a site id plus a start and end
        /// index, and differs only in the content kind named by the method.
        /// </summary>
        FixedUrlCollection GetPageFixedUrls(int siteId, int startIndex, int endIndex);
      
        FixedUrlCollection GetCategoryFixedUrls(int siteId, int startIndex, int endIndex);

        FixedUrlCollection GetProductFixedUrls(int siteId, int startIndex, int endIndex);
     
        FixedUrlCollection GetVendorFixedUrls(int siteId, int startIndex, int endIndex);
      
        FixedUrlCollection GetExhibitionFixedUrls(int siteId, int startIndex, int endIndex);
    
        FixedUrlCollection GetExhibitionCategoryFixedUrls(int siteId, int startIndex, int endIndex);

        FixedUrlCollection GetExhibitionVendorFixedUrls(int siteId, int startIndex, int endIndex);
     
        FixedUrlCollection GetArticleFixedUrls(int siteId, int startIndex, int endIndex);
     
        FixedUrlCollection GetAuthorFixedUrls(int siteId, int startIndex, int endIndex);
     
        FixedUrlCollection GetFixedUrls(ContentType contentTypeId, string contentIds);
 
        /// <summary>
        /// These six readers return a dictionary keyed by int rather than a collection, and take
        /// their ids as one string.
        /// </summary>
        Dictionary<int, FixedUrl> GetFixedUrlsOfProducts(string productIds);

        Dictionary<int, FixedUrl> GetFixedUrlsOfVendors(string vendorIds);

        Dictionary<int, FixedUrl> GetFixedUrlsOfForums(string forumIds);

        Dictionary<int, FixedUrl> GetFixedUrlsOfForumThreads(string forumThreadIds);

        Dictionary<int, FixedUrl> GetFixedUrlsOfArticles(string articleIds);

        Dictionary<int, FixedUrl> GetFixedUrlsOfCategories(string categoryIds);
     
        FixedUrlCollection GetFixedUrlsByContentTypeSiteIdPagedList(int siteId, ContentType contentType, int startIndex, int endIndex);
  
        FixedUrlCollection GetValidFixedUrlsByProductIdList(string productIdList, int siteId);
    }
}
