using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of BulkEmailTypeField objects.
	///</summary>
	[Serializable]
	public class BulkEmailTypeFieldCollection : EntityCollection<MelraDex.Core.Data.Entities.BulkEmailTypeField>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public BulkEmailTypeFieldCollection() {}
	}
}
