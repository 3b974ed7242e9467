using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ProductToProductInformation
	/// </summary>
	[Serializable]
	public class ProductToProductInformation
	{
		/// <summary>
		/// Product
		/// </summary>
		public Product Product
		{
			get; set; }

		/// <summary>
		/// ProductToProduct
		/// </summary>
		public ProductToProduct ProductToProduct
		{
			get; set; }
	}
}
