/*
 * Hit list for an article search: Total and MaxScore come from BaseHitsDocument, and each element
 * of "Hits" becomes an ArticleHitDocument.
 */
#region

using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ArticleHitsDocument : BaseHitsDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "Hits")]
        public List<ArticleHitDocument> Hits { get; set; }

        #endregion
    }
}
