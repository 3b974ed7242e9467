using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ProductArticleInformation
	/// </summary>
	[Serializable]
	public class ProductArticleInformation
	{
		/// <summary>
		/// ProductId
		/// </summary>
		public int ProductId
		{ get; set; }

		/// <summary>
		/// ArticleTypeId
		/// </summary>
		public int ArticleTypeId
		{ get; set; }

		/// <summary>
		/// ArticleTypeName
		/// </summary>
		public string ArticleTypeName
		{ get; set; }

		/// <summary>
		/// ArticleCount
		/// </summary>
		public int ArticleCount
		{ get; set; }
	}
}
