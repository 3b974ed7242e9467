/*
 * Groups site search article results by article type. The outer list is written as "article_type",
 * and each type carries its id, its name and its articles under "hits".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    [JsonObject]
    public class SiteSearchArticleResultDocument
    {
        [JsonProperty(PropertyName = "article_type")]
        public List<SiteSearchArticleTypeResultDocument> ArticleTypes { get; set; }
    }

    [JsonObject]
    public class SiteSearchArticleTypeResultDocument
    {
        [JsonProperty(PropertyName = "article_type_id")]
        public int ArticleTypeId { get; set; }
        [JsonProperty(PropertyName = "article_type_name")]
        public string ArticleTypeName { get; set; }
        /// <summary>
        /// Articles reuse SiteSearchCommonResultDocument, the same entry type as the other site
        /// search lists.
        /// </summary>
        [JsonProperty(PropertyName = "hits")]
        public List<SiteSearchCommonResultDocument> Articles { get; set; }
    }
}
