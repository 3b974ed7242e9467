using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Represents a collection of ArticleCommentNode objects.
    ///</summary>
    [Serializable]
    public class ArticleCommentNodeCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ArticleCommentNode>
    {
        /// <summary>
        /// This typed list adds nothing beyond its EntityCollection base.
        /// </summary>
        public ArticleCommentNodeCollection() { }
    }
}
