using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ClientToken objects.
	///</summary>
	[Serializable]
	public class ClientTokenCollection : EntityCollection<MelraDex.Core.Data.Entities.ClientToken>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public ClientTokenCollection() {}
	}
}
