/*
 * Lists forum thread hits under "Hits", alongside the members inherited from BaseHitsDocument.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class ForumThreadHitsDocument : BaseHitsDocument
    {
        [JsonProperty(PropertyName = "Hits")]
        public List<ForumThreadHitDocument> Hits { get; set; }
    }
}
