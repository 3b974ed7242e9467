/*
 * Data-only record timing one search: query and request times for all and featured products, plus
 * the query texts and rendering time.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class SearchPerformance : EntityBase
	{
		public DateTime Timestamp { get; set; }
		public int AllProductsQueryTime { get; set; }
		/// <summary>
		/// Featured timings are nullable, so they may stay unset.
		/// </summary>
		public int? FeaturedProductsQueryTime { get; set; }
		public int AllProductsRequestTime { get; set; }
		public int? FeaturedProductsRequestTime { get; set; }
		public string AllProductsQuery { get; set; }
		public string FeaturedProductsQuery { get; set; }
		public int TotalRenderingTime { get; set; }
		public string AdditionalParameters { get; set; }
	}
}
