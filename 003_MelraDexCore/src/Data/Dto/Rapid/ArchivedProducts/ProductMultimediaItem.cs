/*
 * Describes one multimedia entry tied to a product by ProductId; RapidProduct carries these in its
 * ProductMultimediaItem list alongside ProductMultimediaItemSetting rows.
 */
using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    public class ProductMultimediaItem : BaseRapidDto
    {
        public int ProductMultimediaItemId { get; set; }

        public int ProductId { get; set; }

        public int Type { get; set; }

        public string Title { get; set; }

        public string ThumbnailLink { get; set; }

        public int SortOrder { get; set; }

        public bool Enabled { get; set; }

        public DateTime? Created { get; set; }
    }
}
