using System.Collections.ObjectModel;

namespace MelraDex.Core.Templating
{
	/// <summary>
	/// Guided browse search group detail Collection.
	/// </summary>
	public class GuidedBrowseSearchGroupDetailCollection : Collection<GuidedBrowseSearchGroupDetail>
	{
	}
}
