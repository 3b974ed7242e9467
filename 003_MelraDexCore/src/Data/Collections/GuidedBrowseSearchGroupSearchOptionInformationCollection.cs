/*
 * Typed collection of GuidedBrowseSearchGroupSearchOptionInformation composites; unlike most
 * sibling collections it has no [Serializable] attribute.
 */
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of GuidedBrowseSearchGroupSearchOptionInformation objects.
	///</summary>
	public class GuidedBrowseSearchGroupSearchOptionInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.GuidedBrowseSearchGroupSearchOptionInformation>
	{
	    /// <summary>
	    /// Parameterless constructor; the collection starts empty.
	    /// </summary>
	    public GuidedBrowseSearchGroupSearchOptionInformationCollection() {}
	}
}
