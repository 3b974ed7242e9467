using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of AdminUserToVendor objects.
	///</summary>
	[Serializable]
	public class AdminUserToVendorCollection : EntityCollection<MelraDex.Core.Data.Entities.AdminUserToVendor>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public AdminUserToVendorCollection() {}
	}
}
