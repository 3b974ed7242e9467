#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents an article type.
    /// </summary>
    [Serializable]
    public class ArticleType : EntityBase
    {
        /// <summary>
        /// Gets or sets the name of the article type.
        /// </summary>
        /// <value>The name of the article type.</value>
        public string ArticleTypeName { get; set; }

        /// <summary>
        /// Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the type is content based.
        /// </summary>
        /// <value><c>true</c> if content based; otherwise, <c>false</c>.</value>
        public bool ContentBased { get; set; }

        /// <summary>
        /// The flag printed as "ProductBased" holds ContentBased. SiteId is not printed.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nArticleTypeName {0}", ArticleTypeName);
            value.AppendFormat("\nProductBased {0}", ContentBased.ToString());
            return value.ToString();
        }
    }
}
