/*
 * Links a product to a search option, with a Locked flag.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ProductSearchOption : EntityBase
    {
        public int ProductId { get; set; }
        public int SearchOptionId { get; set; }
        public bool Locked { get; set; }
    }
}
