using System;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Convenience class to hold summary product count data.  Not persisted.
	/// </summary>
	[Serializable]
	public class VendorProductCounts
	{
		/// <summary>
		/// VendorId
		/// </summary>
		public int VendorId { get; set; }

		/// <summary>
		/// Featured
		/// </summary>
		public int FeaturedCount { get; set; }

		/// <summary>
		/// FeaturedPlus
		/// </summary>
		public int FeaturedPlusCount { get; set; }

		/// <summary>
		/// Standard
		/// </summary>
		public int StandardCount { get; set; }

		/// <summary>
		/// Minimized
		/// </summary>
		public int MinimizedCount { get; set; }

		/// <summary>
		/// Sum of the Featured, FeaturedPlus, Minimized, and Standard counts.
		/// </summary>
		public int TotalCount
		{
			// Plain int sum with no overflow check. In the default unchecked context, counts
			// totalling over int.MaxValue wrap negative.
			get
			{
				// Example: 2 Featured, 1 FeaturedPlus, 5 Standard and 0 Minimized give 8.
				// LiveProductCount is not part of the sum.
				return this.FeaturedCount + this.FeaturedPlusCount + this.StandardCount + this.MinimizedCount;
			}
		}

		/// <summary>
		/// This is the # of live product(s) in the all product(s).
		/// </summary>
		public int LiveProductCount { get; set; }
	}
}
