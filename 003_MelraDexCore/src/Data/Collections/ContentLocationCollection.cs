using System;

using MelraDex.Core.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentLocation objects.
	///</summary>
	[Serializable]
	public class ContentLocationCollection : Collection<ContentLocation>
	{
	    /// <summary>
	    /// This uses the MelraDex.Core.Collections base class.
	    /// </summary>
	    public ContentLocationCollection() {}
	}
}
