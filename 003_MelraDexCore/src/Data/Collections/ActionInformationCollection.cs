using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ActionInformation objects.
	///</summary>
	[Serializable]
	public class ActionInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ActionInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ActionInformationCollection() {}
	}
}
