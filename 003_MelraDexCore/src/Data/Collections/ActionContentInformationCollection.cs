using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ActionContentInformation objects.
	///</summary>
	[Serializable]
	public class ActionContentInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ActionContentInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ActionContentInformationCollection() {}
	}
}
