/*
 * Hit list for a mixed-content search: Total and MaxScore come from BaseHitsDocument, and each
 * element of "Hits" becomes an AllContentHitDocument.
 */
#region

using System.Collections.Generic;
using Newtonsoft.Json;

#endregion

namespace MelraDex.Elastic.Core.QueryBuilders.Document
{
    public class AllContentHitsDocument : BaseHitsDocument
    {
        #region Public Properties

        [JsonProperty(PropertyName = "Hits")]
        public List<AllContentHitDocument> Hits { get; set; }

        #endregion
    }
}
