/*
 * Holds ArticleType entities, yields the enabled ones lazily in stored order, and builds a text
 * dump of every item for ToString.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ArticleTypeCollection : EntityCollection<ArticleType>
    {
        public IEnumerable<ArticleType> GetEnabled()
        {
            foreach (ArticleType type in Items)
                if (type.Enabled) yield return type;
        }

        public override string ToString()
        {
            // Starts from the base class text, then appends one newline-prefixed "ArticleType =
            // ..." line per item using each item's own ToString.
            var sb = new StringBuilder(base.ToString());
            foreach (ArticleType articleType in this)
            {
                sb.AppendFormat("\nArticleType = {0}", articleType.ToString());
            }
            return sb.ToString();
        }
    }
}
