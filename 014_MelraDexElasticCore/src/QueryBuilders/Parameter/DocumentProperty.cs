/*
 * Collects as string constants the names used to build Elasticsearch requests and to read their
 * responses: document field names, relation names, REST endpoint suffixes, JSON response keys,
 * PascalCase response member names and lowercase request parameter keys. Code that refers to these
 * members gets a single literal for each name, so a field renamed in the index changes in one
 * place. Several members share one string, for example Size and SearchMaxResults are both "size",
 * so editing one leaves its twin unchanged. The class holds only constants and no state.
 */
using System;
using System.Linq;

namespace MelraDex.Elastic.Core.QueryBuilders.Parameter
{
    public static class DocumentProperty
    {
        /// <summary>
        /// The snake_case values from here on name fields of indexed documents and must match the
        /// mapping exactly, because Elasticsearch field names are case-sensitive.
        /// </summary>
        public const string SiteId = "site_id";
        public const string ContentId = "content_id";
        /// <summary>
        /// This value is PascalCase, unlike the fields around it, and equals SearchResultId further
        /// down.
        /// </summary>
        public const string ResponseId = "Id";
        public const string ContentName = "name";
        public const string DisplayName = "display_name";
        public const string FixedUrl = "fixed_url";

        /// <summary>
        /// Relation names for article, vendor, product and forum thread documents are all
        /// lowercase, so "forumthread" here is not the same string as the "_forumThread" index
        /// suffix below.
        /// </summary>
        public const string ArticleRelationName = "article";
        public const string VendorRelationName = "vendor";
        public const string ProductRelationName = "product";
        public const string ForumThreadRelationName = "forumthread";

        /// <summary>
        /// ArticleType, ArticleTypeId and ArticleTypeName are three separate fields, not one field
        /// with sub-keys.
        /// </summary>
        public const string ArticleType = "article_type";
        public const string ArticleTypeId = "article_type_id";
        public const string ArticleTypeName = "article_type_name";
        public const string ArticleCount = "article_count";
        public const string ArticleSynopsis = "synopsis";
        public const string ArticleShortTitle = "short_title";
        public const string ArticleSections = "sections";
        public const string ArticleCustomProperties = "custom_properties";
        public const string ArticleAuthors = "authors";

        /// <summary>
        /// ArticleAuthorFirstName shares "first_name" with UserFirstName, and ArticleAuthorHasImage
        /// shares "has_image" with HasImage, so each pair resolves to the same field name.
        /// </summary>
        public const string ArticleAuthorFirstName = "first_name";
        public const string ArticleAuthorLastName = "last_name";
        public const string ArticleAuthorTitle = "title";
        public const string ArticleAuthorOrganization = "organization";
        public const string ArticleAuthorPosition = "position";
        public const string ArticleAuthorDepartment = "department";
        public const string ArticleAuthorProfileHtml = "profile_html";
        public const string ArticleAuthorHasImage = "has_image";
        public const string ArticleAuthorEmail = "email";
        public const string ArticleAuthorCountryId = "country_id";

        /// <summary>
        /// "vendors" is also the value of ProductVendors and CategoryVendors; the id list is the
        /// separate "vendor_ids" field.
        /// </summary>
        public const string ArticleVendors = "vendors";
        public const string ArticleVendorIds = "vendor_ids";

        public const string ArticleProducts = "products";
        public const string ArticleProductIds = "product_ids";

        public const string ArticleCategories = "categories";
        public const string ArticleThumbnailImageCode = "thumbnail_image_code";
        public const string ArticleFeaturedIdentifier = "featured_id";
        /// <summary>
        /// This value contains an uppercase I, unlike the snake_case names around it, and it must
        /// stay exactly as indexed because field lookups are case-sensitive.
        /// </summary>
        public const string ArticleTemplateId = "template_Id";
        public const string ArticleTags = "tags";
        public const string ArticleOpenNewWindow = "open_new_window";
        public const string ArticleViewsWeekly = "views_weekly";
        public const string ArticleViewsAllTime = "views_all_time";
        public const string ArticleCommentCount = "comment_count";
        public const string ArticleIsCrossPosted = "is_cross_posted";


        /// <summary>
        /// The article search option, search group and grouped option fields carry the same strings
        /// as the product ones (compare ProductSearchOptions), so both document kinds use one name
        /// for each concept.
        /// </summary>
        public const string ArticleSearchOptions = "search_options";
        public const string ArticleSearchGroups = "search_groups";
        public const string ArticleBoostedSearchGroups = "boosted_search_groups";

        public const string ArticleGroupedOptions = "grouped_options";

        /// <summary>
        /// ArticleSectionSortOrder is the field "sort_order", which is a different string from the
        /// request key SortOrder ("sortorder").
        /// </summary>
        public const string ArticleSectionPageNumber = "page_number";
        public const string ArticleSectionSortOrder = "sort_order";
        public const string ArticleSectionIsPopUp = "is_pop_up";
        public const string ArticleSectionPreviewImageCode = "preview_image_code";
        public const string ArticleSectionPreviewImageTitle = "preview_image_title";
        public const string ArticleSectionCssClass = "css_class";
        public const string ArticleSectionTemplateSectionId = "template_section_id";
        public const string ArticleSectionToggleSection = "toggle_section";
        public const string ArticleSectionToggleText = "toggle_text";
        public const string ArticleSectionHideWhenEmpty = "hide_when_empty";


        /// <summary>
        /// Rank, RankWeight and SearchRank are three distinct fields, and Flag1 to Flag4 are four
        /// separate fields.
        /// </summary>
        public const string ProductCatalog = "catalog";
        public const string ProductCompleteness = "completeness";
        public const string BusinessValue = "business_value";
        public const string Flag1 = "flag_1";
        public const string Flag2 = "flag_2";
        public const string Flag3 = "flag_3";
        public const string Flag4 = "flag_4";
        public const string Rank = "rank";
        public const string RankWeight = "rank_weight";
        public const string SearchRank = "search_rank";
        public const string Status = "status";


        /// <summary>
        /// The leading underscore makes this a different name from the "status" used by Status.
        /// </summary>
        public const string IndexStatus = "_status";
        /// <summary>
        /// This is the name of the Elasticsearch catch-all _all field.
        /// </summary>
        public const string AllField = "_all";

        /// <summary>
        /// These lowercase words match the values Elasticsearch accepts for a match query's
        /// operator.
        /// </summary>
        public const string AndOperation = "and";
        public const string OrOperation = "or";


        public const string ManufacturerName = "manufacturer_name";
        public const string ManufacturerId = "manufacturer_id";

        /// <summary>
        /// UsdPrice, Currency and Price are three separate fields.
        /// </summary>
        public const string UsdPrice = "usd_price";
        public const string Currency = "currency";
        public const string Price = "price";
        public const string ProductSpecifications = "specifications";
        public const string ProductArticles = "articles";
        public const string ProductCategories = "categories";
        public const string ProductVendors = "vendors";

        public const string ProductSearchOptions = "search_options";
        public const string ProductSearchGroups = "search_groups";
        public const string ProductBoostedSearchGroups = "boosted_search_groups";

        public const string ProductGroupedOptions = "grouped_options";

        public const string SectionTitle = "section_title";
        public const string SectionText = "section_text";


        public const string CustomPropertyType = "custom_property_type";
        public const string CustomPropertyValue = "custom_property_value";


        /// <summary>
        /// The vendor_ prefix keeps VendorName distinct from ContentName ("name").
        /// </summary>
        public const string VendorName = "vendor_name";
        public const string VendorKeywords = "vendor_keywords";
        public const string VendorInternalName = "vendor_internal_name";
        public const string VendorManufacturer = "vendor_manufacturer";
        public const string VendorPrices = "vendor_prices";

        public const string CategoryShortName = "short_name";
        public const string CategoryVendors = "vendors";



        /// <summary>
        /// SearchOptionName and SearchOptionNames differ only by the trailing s, so each one points
        /// at a different field.
        /// </summary>
        public const string SearchOptionId = "search_option_id";
        public const string SearchGroupId = "search_group_id";
        public const string SearchOptionName = "search_option_name";
        public const string SearchOptionNames = "search_option_names";
        public const string BoostedSpecs = "boosted_specs";
        public const string SearchEnabledSpecs = "search_enabled_specs";
        public const string SearchDisabledSpecs = "search_disabled_specs";
        public const string SpecTypeId = "spec_type_id";
        public const string SpecificationId = "specification_id";

        public const string SpecTypeName = "spec_type_name";
        public const string SpecValue = "spec_value";
        public const string DisplayOptions = "display_options";


        /// <summary>
        /// From here on the values are request and response keys rather than document fields.
        /// </summary>
        public const string Fields = "fields";
        /// <summary>
        /// Hits, HitsMetadata and AllResponses are PascalCase and match .NET member names on a
        /// response object rather than JSON keys; the JSON key for hits is SearchResultHits
        /// ("hits").
        /// </summary>
        public const string Hits = "Hits";
        public const string HitsMetadata = "HitsMetadata";
        public const string Responses = "AllResponses";
        /// <summary>
        /// In an Elasticsearch response, took is the time the search took in milliseconds.
        /// </summary>
        public const string Took = "took";
        public const string Term = "term";
        public const string Count = "count";

        /// <summary>
        /// In a search response, _shards holds the successful and failed shard counts, and
        /// timed_out flags a search that ran past its timeout.
        /// </summary>
        public const string Successful = "successful";
        public const string Failed = "failed";
        public const string TimedOut = "timed_out";
        public const string Shards = "_shards";


        /// <summary>
        /// from and size are the paging keys: from 20 with size 10 returns hits 21 to 30.
        /// </summary>
        public const string From = "from";
        public const string Sort = "sort";
        /// <summary>
        /// _score is the JSON score key used in sorting; ResponseScore ("Score") is its PascalCase
        /// member form.
        /// </summary>
        public const string Score = "_score";
        public const string ResponseScore = "Score";
        public const string Size = "size";
        public const string AllTerms = "all_terms";

        /// <summary>
        /// min_score drops hits that score below the given value.
        /// </summary>
        public const string MinScore = "min_score";

        /// <summary>
        /// This is the same "size" string as Size, under a second name.
        /// </summary>
        public const string SearchMaxResults = "size";
        public const string SearchQuery = "query";

        public const string Aggregations = "aggregations";
        public const string Buckets = "buckets";
        public const string TermStats = "terms_stats";
        public const string KeyField = "key_field";
        public const string ValueScript = "value_script";


        public const string MetaScript = "_script";
        public const string Script = "script";


        public const string Values = "values";
        public const string Value = "value";


        public const string Order = "order";
        public const string Field = "field";

        /// <summary>
        /// These are Elasticsearch REST endpoint suffixes: _search, _msearch for multi-search,
        /// _mapping and _bulk.
        /// </summary>
        public const string Search = "_search";
        public const string MultiSearch = "_msearch";
        public const string Mapping = "_mapping";
        public const string Bulk = "_bulk";

        /// <summary>
        /// index and delete are the action names used on the lines of a _bulk request.
        /// </summary>
        public const string Index = "index";
        public const string Delete = "delete";

        /// <summary>
        /// _id is the document id key in the JSON body; SearchResultId ("Id") is its PascalCase
        /// counterpart.
        /// </summary>
        public const string IndexId = "_id";

        /// <summary>
        /// PascalCase member names of a search result; SearchResultTotal is a dotted path, Total
        /// and then Value, rather than a single key.
        /// </summary>
        public const string SearchResultIndexName = "Index";
        public const string SearchResultTotal = "Total.Value";
        public const string MaxScore = "max_score";
        public const string SearchResultHits = "hits";
        public const string SearchResultIndexType = "Type";
        public const string SearchResultId = "Id";
        public const string SearchResultScore = "Score";
        public const string SearchResultSource = "Source";

        public const string ParentVendorId = "parent_vendor_id";
        public const string HasImage = "has_image";

        public const string ShowInMatrix = "show_in_matrix";
        public const string Countries = "countries";

        public const string ShowGetQuote = "show_get_quote";
        public const string LeadEnabled = "lead_enabled";


        public const string Server = "server";
        public const string Port = "port";

        /// <summary>
        /// These are lowercase keys without underscores, such as "sortby" and "featuredcap", and
        /// they are never equal to the snake_case document fields of similar meaning.
        /// </summary>
        public const string IndexType = "type";
        public const string Start = "start";
        public const string End = "end";
        public const string SortBy = "sortby";
        public const string SortOrder = "sortorder";
        public const string SortBySpecification = "sortbyspec";
        public const string FeaturedItemCap = "featuredcap";
        public const string FeaturedItemPercentage = "featuredpercentage";
        public const string CategorySpecification = "specs";
        public const string FilterVendors = "filtervendors";
        public const string ProductIds = "productids";
        public const string ParentVendorIds = "parentvendorids";

        public const string RelevancyFeatured = "relevancyfeatured";
        public const string SearchType = "searchtype";
        public const string ContentType = "contenttype";

        /// <summary>
        /// These index suffixes have a leading underscore and, for forum threads, mixed case, so
        /// they cannot be swapped with the relation names above.
        /// </summary>
        public const string ArticleIndex = "_article";
        public const string VendorIndex = "_vendor";
        public const string ProductIndex = "_product";
        public const string ForumThreadIndex = "_forumThread";

        public const string PublishedDate = "published_date";

        public const string NormsOmitted = "norms_omitted";

        public const string Keyword = "keyword";
        public const string WordDelimitedAnalyzer = "word_delimiter_analyzer";
        public const string Untouched = "untouched";

        public const string ProductChildren = "children";
        public const string IsParent = "is_parent";
        public const string SpecEnabled = "spec_enabled";


        public const string Reviews = "reviews";

        /// <summary>
        /// _close and _open are the Elasticsearch endpoints that close and reopen an index.
        /// </summary>
        public const string Close = "_close";
        public const string Open = "_open";

        /// <summary>
        /// _settings is the index settings endpoint; standard and whitespace are built-in
        /// Elasticsearch analyzer names.
        /// </summary>
        public const string Settings = "_settings";
        public const string Standard = "standard";
        public const string Whitespace = "whitespace";
        /// <summary>
        /// _count returns the number of matching documents without returning the hits.
        /// </summary>
        public const string CountAPI = "_count";
        /// <summary>
        /// key and doc_count are the fields of each bucket listed under buckets in an aggregation
        /// result.
        /// </summary>
        public const string Key = "key";
        public const string DocCount = "doc_count";
        /// <summary>
        /// acknowledged is the flag in responses to index-level requests; best_fields is a
        /// multi_match query type.
        /// </summary>
        public const string Acknowledged = "acknowledged";
        public const string BestFields = "best_fields";

        #region :: FORUMS ::

        public const string Forum = "forum";
        public const string ForumTitle = "forum_title";
        public const string ForumDescription = "forum_description";

        /// <summary>
        /// ForumThreadStatus and ForumPostStatus both equal Status ("status"), so a thread's status
        /// and a post's status resolve to the same field name.
        /// </summary>
        public const string ForumThreadStatus = "status";
        public const string ForumPosts = "posts";
        public const string ForumPostSubject = "subject";
        public const string ForumPostContent = "post";
        public const string ForumPostAdminNote = "admin_note";
        public const string ForumPostStatus = "status";

        public const string User = "user";
        public const string UserFirstName = "first_name";
        public const string UserNickname = "nickname";

        public const string ForumThreads = "threads";

        #endregion

        /// <summary>
        /// errors and items are keys of a _bulk response, with one entry in items for each action.
        /// </summary>
        public const string Execution = "execution";
        public const string Errors = "errors";

        public const string Items = "items";

        /// <summary>
        /// _version and found are keys of the response to a get-document request.
        /// </summary>
        public const string Version = "_version";
        public const string Found = "found";

        /// <summary>
        /// This has the same value as ArticleSynopsis.
        /// </summary>
        public const string Synopsis = "synopsis";

        /// <summary>
        /// max, min, avg and sum are Elasticsearch metric aggregation names.
        /// </summary>
        public const string Max = "max";
        public const string Min = "min";
        public const string Avg = "avg";
        public const string Sum = "sum";

        public const string CategoryStats = "category_stats";
    }
}
