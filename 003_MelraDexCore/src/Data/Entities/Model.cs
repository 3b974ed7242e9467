/*
 * Plain data entity: a named record tied to a product by ProductId, with a display order and
 * catalog number.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="Model"/> entity.
    /// </summary>
    [Serializable]
    public class Model : EntityBase
    {
        public String Name { get; set; }
        public Int32 ProductId { get; set; }
        public Int32 DisplayOrder { get; set; }
        public String CatalogNumber { get; set; }
    }
}
