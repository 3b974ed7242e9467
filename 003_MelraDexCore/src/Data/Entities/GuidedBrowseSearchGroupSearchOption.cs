/*
 * Link entity placing a search option in a guided browse search group at a sort position.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class GuidedBrowseSearchGroupSearchOption : EntityBase
    {
        public int GuidedBrowseSearchGroupId { get; set; }
        public int SearchOptionId { get; set; }
        public int SortOrder { get; set; }
    }

  
}
