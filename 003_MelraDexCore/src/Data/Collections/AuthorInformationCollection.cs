using System;

using MelraDex.Core.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of AuthorInformation objects.
	///</summary>
	[Serializable]
	public class AuthorInformationCollection : Collection<AuthorInformation>
	{
	    /// <summary>
	    /// This uses the MelraDex.Core.Collections base, not EntityCollection.
	    /// </summary>
	    public AuthorInformationCollection() {}
	}
}
