using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a product multimedia item setting.
    /// </summary>
    [Serializable]
    public class ProductMultimediaItemSetting : EntityBase
    {
        /// <summary>
        /// Each row is one name/value pair that belongs to the multimedia item with this id.
        /// </summary>
        public int MultimediaItemId { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// The value is free text, and any parsing is left to the code that reads it.
        /// </summary>
        public string Value { get; set; }
        
        #region Constructor(s)
        /// <summary>
        /// Constructor.
        /// </summary>
        public ProductMultimediaItemSetting() { }
        #endregion
    }
}
