/*
 * Serializable EntityCollection of FilteredSearchResult entities, adding no members of its own.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	[Serializable]
	public class FilteredSearchResultCollection : EntityCollection<FilteredSearchResult>
	{
	}
}
