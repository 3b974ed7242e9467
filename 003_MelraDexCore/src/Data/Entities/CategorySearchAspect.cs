/*
 * Names a search aspect on a category, with prefix and suffix text.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class CategorySearchAspect : EntityBase
	{
		public int CategoryId { get; set; }
		public string AspectName { get; set; }
		public string PrefixText { get; set; }
		public string SuffixText { get; set; }
	}
}
