/*
 * Data-only entity for a multimedia item linked to a product by ProductId, with a type, title,
 * thumbnail source and sort position.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a product multimedia item.
    /// </summary>
    [Serializable]
    public class ProductMultimediaItem : EntityBase
    {
        public int ProductId { get; set; }
        public MultimediaType MultimediaType { get; set; }
        public string Title { get; set; }
        /// <summary>
        /// Holds only the thumbnail source string; nothing here loads or checks it.
        /// </summary>
        public string ThumbnailImageSource { get; set; }
        public int SortOrder { get; set; }
        
        #region Constructor(s)
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProductMultimediaItem() { }
        #endregion
    }
}
