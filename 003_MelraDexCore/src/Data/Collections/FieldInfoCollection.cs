using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of FieldInfo objects.
	///</summary>
	[Serializable]
	public class FieldInfoCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.FieldInfo>
	{
	    /// <summary>
	    /// FieldInfo here is the composite entity, not System.Reflection.FieldInfo.
	    /// </summary>
	    public FieldInfoCollection() {}
	}
}
