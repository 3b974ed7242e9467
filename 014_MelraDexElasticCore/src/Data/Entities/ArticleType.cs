namespace MelraDex.Elastic.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Entity class to hold article type information
    /// </summary>
    [Serializable()]
    public class ArticleType : EntityBase
    {
        /// <summary>
        /// Get or set name of the article type
        /// </summary>
        public string ArticleTypeName { get; set; }

        /// <summary>
        /// Gets or sets SiteId
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether ContentBased
        /// </summary>
        public bool ContentBased { get; set; }

        /// <summary>
        /// Overrides ToString method
        /// </summary>
        /// <returns>Entity as string value</returns>
        public override string ToString()
        {
            // The base text starts with Id, Created, Modified and Enabled, so every entity dump
            // carries those four fields first.
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nArticleTypeName {0}", ArticleTypeName);
            // The label reads ProductBased but the value printed is ContentBased; anything parsing
            // this text must look for that label.
            str.AppendFormat("\nProductBased {0}", this.ContentBased.ToString());

            return str.ToString();
        }
    }
}
