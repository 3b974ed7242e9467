/*
 * Serializable collection of ContentRelevancy entities whose ToString adds each item's own text
 * after the base description, giving a readable dump of the list.
 */
using System;
using System.Text;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of ContentRelevancy objects.
	///</summary>
	[Serializable]
	public class ContentRelevancyCollection : EntityCollection<MelraDex.Core.Data.Entities.ContentRelevancy>
	{
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder(base.ToString());
			foreach(ContentRelevancy relevancy in this)
			{
				// Each relevancy goes on its own line.
				sb.AppendFormat("\nContentRelevancy = {0}", relevancy.ToString());
			}
			return sb.ToString();
		}
	}
}
