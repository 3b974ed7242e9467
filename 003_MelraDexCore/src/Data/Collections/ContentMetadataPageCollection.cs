using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentMetadataPage objects.
	///</summary>
	public class ContentMetadataPageCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentMetadataPage>
	{
	    /// <summary>
	    /// This class has no Serializable attribute, unlike most collections here.
	    /// </summary>
	    public ContentMetadataPageCollection() {}
	}
}
