using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Snapshot of one name and value setting attached to a multimedia item of a product.
    /// </summary>
    public class ProductMultimediaItemSetting : BaseRapidDto
    {
        public int ProductMultimediaItemId { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }

        public bool Enabled { get; set; }

        public DateTime? Created { get; set; }
    }
}
