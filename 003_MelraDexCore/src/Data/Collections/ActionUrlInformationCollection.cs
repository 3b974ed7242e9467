using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ActionUrlInformation objects.
	///</summary>
	[Serializable]
	public class ActionUrlInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ActionUrlInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ActionUrlInformationCollection() {}
	}
}
