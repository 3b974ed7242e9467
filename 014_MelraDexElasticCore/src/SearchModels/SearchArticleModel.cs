#region

using System.Collections.Generic;

#endregion

namespace MelraDex.Elastic.Core.SearchModels
{
    /// <summary>
    /// Article shape used for indexing; each property has a counterpart on ArticleDocument, which
    /// decides the JSON field name.
    /// </summary>
    public class SearchArticleModel : SearchBaseModel
    {
        #region Properties

        /// <summary>
        /// Synopsis
        /// </summary>
        public string Synopsis { get; set; }

        /// <summary>
        /// ShortTitle
        /// </summary>
        public string ShortTitle { get; set; }

        /// <summary>
        /// ArticleType
        /// </summary>
        public SearchArticleTypeModel ArticleType { get; set; }

        /// <summary>
        /// CustomProperties
        /// </summary>
        public List<SearchCustomPropertyModel> CustomProperties { get; set; }

        /// <summary>
        /// Sections
        /// </summary>
        public List<SearchSectionModel> Sections { get; set; }

        /// <summary>
        /// Authors
        /// </summary>
        public List<SearchAuthorModel> Authors { get; set; }

        /// <summary>
        /// All vendor Id's associated with the article.  Includes Suppliers tagged using the new Tag Taxonomy tree tool as well as those in article Supporters section
        /// </summary>
        public List<int> VendorIds { get; set; }

        /// <summary>
        /// Same as VendorIds above but just the company (product manufacturer) names and not ID's.
        /// </summary>
        public List<string> Vendors { get; set; }

        /// <summary>
        /// Comma-delimited list of associated vendors with no vendor IDs.
        /// </summary>
        public List<string> VendorKeywords { get; set; }

        /// <summary>
        /// Comma-delimited list of associated Search Options IDs.
        /// The Entity Model is used to generate the actual list.  If no Search Options are present
        /// then the list will be empty.
        /// </summary>
        public List<int> SearchOptions { get; set; }

        /// <summary>
        /// Comma-delimited list (dictionary) of Search Group IDs and their name.
        /// The Entity Model is used to generate the actual list.  If no Search Options are present
        /// then the list will be empty.
        /// </summary>
        public Dictionary<int, string> BoostedSearchGroupsMap { get; set; }

        /// <summary>
        /// These are the same as the Search Groups above, except that they are held within an array making them individual filter items.
        /// Filtering is a lot more performant than Scripting on the query and should be used instead.
        /// </summary>
        public List<SearchSearchGroupModel> SearchGroups { get; set; }
        /// <summary>
        /// Comma-delimited list (dictionary) of Group IDs and Option IDs
        /// The Entity Model is used to generate the actual list.  If no Search Groups are present then the list will be empty.
        /// </summary>
        public Dictionary<int, List<int>> GroupedOptions { get; set; }

        /// <summary>
        /// Category Id's associated with the article.
        /// </summary>
        public List<int> Categories { get; set; }

        /// <summary>
        /// The Thumbnail image code.  This is the actual file name that can be used to form the URL to the image.
        /// </summary>
            public string ThumbnailImageCode { get; set; }

        /// <summary>
        /// Featured Id
        /// </summary>
        public int FeaturedId { get; set; }

        /// <summary>
        /// Template Id
        /// </summary>
        public int TemplateId { get; set; }

        /// <summary>
        /// List of tags associated with the article.
        /// </summary>
        public List<string> Tags { get; set; }

        /// <summary>
        /// Weekly Views
        /// </summary>
        public int WeeklyViews { get; set; }

        /// <summary>
        /// All time views
        /// </summary>
        public int AllTimeViews { get; set; }

        /// <summary>
        /// Comment Count
        /// </summary>
        public int CommentCount { get; set; }

        /// <summary>
        /// Open Article in New Winddow flag
        /// </summary>
        public bool OpenNewWindow { get; set; }

        /// <summary>
        /// If this is a cross posted article.
        /// </summary>
        public bool IsCrossPosted { get; set; }

        /// <summary>
        /// Products converted to list
        /// </summary>
        public List<string> ArticleProducts { get; set; }

        /// <summary>
        /// Products Ids associated with the article.
        /// </summary>
        public List<int> ArticleProductIds { get; set; }

        /// <summary>
        /// Give information about the article for which countries need to be ignored.The values in this field are the same as that of flag_1 field.
        /// </summary>
        public List<int> Countries { get; set; }

        /// <summary>
        /// Phase two has changed the way articles are indexed.  We are now indexing a second article
        /// context representing all enabled articles regardless of publish date.
        /// </summary>
        public int PublishedDate { get; set; }

        #endregion
    }
}
