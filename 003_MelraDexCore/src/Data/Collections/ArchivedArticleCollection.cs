using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ArchivedArticle objects.
	///</summary>
	[Serializable]
	public class ArchivedArticleCollection : EntityCollection<MelraDex.Core.Data.Entities.ArchivedArticle>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public ArchivedArticleCollection() {}
	}
}
