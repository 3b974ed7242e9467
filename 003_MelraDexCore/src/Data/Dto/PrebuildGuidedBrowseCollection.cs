/*
 * Typed EntityCollection of PrebuildGuidedBrowse items that adds no members of its own.
 */
namespace MelraDex.Core.Data.Dto
{
	public class PrebuildGuidedBrowseCollection : Collections.EntityCollection<PrebuildGuidedBrowse>
	{
	}
}
