using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ArticleCommentInformation objects.
	///</summary>
    [Serializable]
    public class ArticleCommentInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ArticleCommentInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ArticleCommentInformationCollection() {}
	}
}
