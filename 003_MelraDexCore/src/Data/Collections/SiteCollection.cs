/*
 * Framework KeyedCollection of Site entities keyed by Id; adding two sites with the same Id
 * throws.
 */
using System;
using System.Collections.ObjectModel;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	[Serializable]
	public class SiteCollection : KeyedCollection<int, Site>
	{
		protected override int GetKeyForItem(Site item)
		{
			return item.Id;
		}
	}
}
