using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ForumThreadInformation objects.
	///</summary>
    [Serializable]
    public class ForumThreadInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ForumThreadInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ForumThreadInformationCollection() {}
	}
}
