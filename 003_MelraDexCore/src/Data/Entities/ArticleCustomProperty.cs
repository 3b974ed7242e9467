using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents the value of a custom property of an article.
    /// </summary>
    [Serializable]
    public class ArticleCustomProperty: EntityBase
	{
		/// <summary>
		/// The ArticleId.
		/// </summary>
		public int ArticleId { get; set; }

		/// <summary>
		/// The Custom PropertyId.
		/// </summary>
		public int CustomPropertyId { get; set; }

		/// <summary>
		/// The Custom Property Value.
		/// </summary>
		public string CustomPropertyValue { get; set; }

		/// <summary>
		/// The Custom Property Name. This is banked and is used for retrieval purposes only.
		/// </summary>
		public string CustomPropertyName { get; set; }
    }
}
