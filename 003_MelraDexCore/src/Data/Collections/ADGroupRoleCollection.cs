using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ADGroupRole objects.
	///</summary>
	[Serializable]
	public class ADGroupRoleCollection : EntityCollection<MelraDex.Core.Data.Entities.ADGroupRole>
	{
	    /// <summary>
	    /// This adds no behaviour beyond EntityCollection.
	    /// </summary>
	    public ADGroupRoleCollection() {}
	}
}
