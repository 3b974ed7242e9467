/*
 * Link entity pairing a category search group id with a search option id, placed by SortOrder.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class CategorySearchGroupSearchOption : EntityBase
    {
        public int CategorySearchGroupId { get; set; }
        public int SearchOptionId { get; set; }
        public int SortOrder { get; set; }
    }

  
}
