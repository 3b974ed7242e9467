/*
 * Groups a review article, its author and a content parameter collection for that review.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ReviewInformation
	/// </summary>
	[Serializable]
	public class ReviewInformation
	{
		/// <summary>
		/// ReviewInformation
		/// </summary>
		public ReviewInformation()
		{
			// Assigning here has the same effect as a field initializer: each new instance starts
			// with an empty parameter collection. With no setter, ReviewParameters keeps this
			// instance.
			_contentParameterCollection = new ContentParameterCollection();
		}

		private ContentParameterCollection _contentParameterCollection;

		/// <summary>
		/// ReviewArticle
		/// </summary>
		public Article ReviewArticle
		{
			get; set; }


		/// <summary>
		/// ReviewAuthor
		/// </summary>
		public ArticleAuthor ReviewAuthor
		{
			get; set; }

		/// <summary>
		/// ReviewParameters
		/// </summary>
		public ContentParameterCollection ReviewParameters
		{
		    get { return _contentParameterCollection; }
		}
	}
}
