using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ADGroupRoleInformation objects.
	///</summary>
	[Serializable]
	public class ADGroupRoleInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.ADGroupRoleInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public ADGroupRoleInformationCollection() {}
	}
}
