using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents the Author of an Article.
    /// </summary>
    [Serializable]
    public class ArticleAuthor: EntityBase
	{
		/// <summary>
		/// Gets or sets the FK Article Id.
		/// </summary>
		public int ArticleId { get; set; }

		/// <summary>
		/// Gets or sets the FK Author Id.
		/// </summary>
		public int AuthorId { get; set; }

		/// <summary>
		/// Gets or sets the Gift Card Id.
		/// </summary>
		public string GiftCardId { get; set; }

		/// <summary>
		/// Gets or sets whether the author is verified.
		/// </summary>
		public bool Verified { get; set; }
	}
}
