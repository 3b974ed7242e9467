using System;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a <see cref="VendorArticleCounts"/> object.
    /// </summary>
    [Serializable]
    public class VendorArticleCounts
    {
        /// <summary>
        /// Gets or sets the Id for the vendor.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 VendorId { get; set; }

        /// <summary>
        /// Gets or sets the Id for the article type.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 ArticleTypeId { get; set; }

        /// <summary>
        /// Gets or sets the name of the article type.
        /// </summary>
        /// <seealso cref="String"/>
        public String ArticleTypeName { get; set; }

        /// <summary>
        /// Gets or sets the number of articles.
        /// </summary>
        /// <seealso cref="Int32"/>
        public Int32 ArticleCount { get; set; }

        /// <summary>
        /// Gets or sets the articles.
        /// </summary>
        public ArticleCollection Articles { get; set; }
    }
}
