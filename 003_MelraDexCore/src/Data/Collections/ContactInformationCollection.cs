using System;

using MelraDex.Core.Collections;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContactInformation objects.
	///</summary>
	[Serializable]
	public class ContactInformationCollection : Collection<ContactInformation>
	{
	    /// <summary>
	    /// This uses the MelraDex.Core.Collections base class.
	    /// </summary>
	    public ContactInformationCollection() {}
	}
}
