namespace MelraDex.Elastic.Core.Data.Collections
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using MelraDex.Elastic.Core.Data.Entities;

    /// <summary>
    /// Collection class for holding Article type entities
    /// </summary>
    [Serializable()]
    public class ArticleTypeCollection : EntityCollection<ArticleType>
    {
        /// <summary>
        /// Gets enabled article types
        /// </summary>
        /// <returns>IEnumerable collection</returns>
        public IEnumerable<ArticleType> GetEnabled()
        {
            // Lazy iterator: the filtering runs only when the result is enumerated, so adding to
            // or removing from the collection during enumeration throws InvalidOperationException.
            foreach (ArticleType articleType in this.Items)
            {
                if (articleType.Enabled)
                {
                    yield return articleType;
                }
            }
        }

        /// <summary>
        /// Overrides the value of the To String of the object
        /// </summary>
        /// <returns>Table Name and paramneters as string value</returns>
        public override string ToString()
        {
            // Collection<T> does not override ToString, so the text starts with the type name,
            // followed by one line per item.
            StringBuilder str = new StringBuilder(base.ToString());
            foreach (ArticleType item in this)
            {
                // Each item's own text holds embedded newlines, so an entry spans several lines
                // after its label.
                str.AppendFormat("\nArticleType = {0}", item.ToString());
            }

            return str.ToString();
        }
    }
}
