using System;

using MelraDex.Core.Data.Entities.Reporting;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentMetadataRecord objects.
	///</summary>
	[Serializable]
	public class ContentMetadataRecordCollection : EntityCollection<MelraDex.Core.Data.Entities.Reporting.ContentMetadataRecord>
	{
	    /// <summary>
	    /// The element type comes from the Entities.Reporting namespace.
	    /// </summary>
	    public ContentMetadataRecordCollection() {}
	}
}
