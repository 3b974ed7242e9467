/*
 * Links a category to one search option by their ids.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class CategorySearchOption : EntityBase
	{
		public int CategoryId { get; set; }
		public int SearchOptionId { get; set; }
	}
}
