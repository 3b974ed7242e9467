/*
 * Joins an archived product to one category by their ids.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class ArchivedProductCategory : EntityBase
	{
		public int ArchivedProductId { get; set; }
		public int CategoryId { get; set; }
	}
}
