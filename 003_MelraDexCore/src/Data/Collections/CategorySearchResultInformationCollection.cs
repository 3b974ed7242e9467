using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of CategorySearchResultInformation objects.
	///</summary>
	public class CategorySearchResultInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.CategorySearchResultInformation>
	{
	    /// <summary>
	    /// This class has no Serializable attribute, unlike most collections here.
	    /// </summary>
	    public CategorySearchResultInformationCollection() {}
	}
}
