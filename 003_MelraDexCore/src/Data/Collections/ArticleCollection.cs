/*
 * Holds Article entities; GetEnabled lazily yields only those with Enabled set, keeping stored
 * order.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	[Serializable]
	public class ArticleCollection : EntityCollection<Article>
	{
		public IEnumerable<Article> GetEnabled()
		{
			foreach (Article article in Items)
				if (article.Enabled) yield return article;
		}
	}
}
