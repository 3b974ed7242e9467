using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ProductCompressionGroupInformation
	/// </summary>
	[Serializable]
	public class ProductCompressionGroupInformation
	{
		/// <summary>
		/// ProductCount
		/// </summary>
		public int ProductCount
		{
			// Count is set by whoever fills this record; it is not derived from CompressionGroup.
			get; set; }


		/// <summary>
		/// CompressionGroup
		/// </summary>
		public ProductCompressionGroup CompressionGroup
		{
			get; set; }
	}
}
