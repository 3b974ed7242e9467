/*
 * Attaches a typed content item, by id and name, to a category search aspect, with an OmitNorms
 * flag.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class CategorySearchAspectContent : EntityBase
	{
		public int CategorySearchAspectId { get; set; }
		public ContentType ContentType { get; set; }
		public int ContentId { get; set; }
		public string ContentName { get; set; }
		public bool OmitNorms { get; set; }
	}
}
