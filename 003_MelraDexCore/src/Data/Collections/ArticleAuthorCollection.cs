using System.Collections.ObjectModel;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ArticleAuthor objects.
	///</summary>
	public class ArticleAuthorCollection : Collection<MelraDex.Core.Data.Entities.ArticleAuthor>
	{
        /// <summary>
        /// This derives from System.Collections.ObjectModel.Collection and is not marked
        /// Serializable, unlike the entity collections.
        /// </summary>
        public ArticleAuthorCollection() { }
    }
}
