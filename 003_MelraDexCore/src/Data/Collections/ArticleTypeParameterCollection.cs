/*
 * Keys ArticleTypeParameter items by their ParameterType so a value can be read by type; the
 * framework KeyedCollection throws when a second item with the same type is added.
 */
using System;
using System.Collections.ObjectModel;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	[Serializable]
	public class ArticleTypeParameterCollection : KeyedCollection<ParameterType, ArticleTypeParameter>
	{
		protected override ParameterType GetKeyForItem(ArticleTypeParameter item)
		{
			return item.ParameterType;
		}

		public string GetParameterValue(ParameterType key)
		{
			// Checking Contains first avoids the KeyNotFoundException the indexer throws for a
			// missing key, so an absent type yields an empty string instead.
			if(Contains(key))
			{
				return this[key].Value;
			}

			return string.Empty;
		}
	}
}
