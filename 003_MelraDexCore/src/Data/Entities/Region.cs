using System;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Represents a region. This is a collection of locations. i.e., a collection of 
	/// Countries/States.
    /// <remarks>
    /// Backing Table: rgn_Region
    /// </remarks>
	/// </summary>
	[Serializable]
	public class Region : EntityBase
	{
		/// <summary>
		/// A null SiteId leaves the region tied to no single site.
		/// </summary>
		public int? SiteId { get; set; }
		public string Name { get; set; }
		public RegionType Type { get; set; }
		public string Description { get; set; }
		/// <summary>
		/// The four flags line up with GeoLocation's country blocks 1 to 4.
		/// </summary>
		public Int64 Flag1 { get; set; }
		public Int64 Flag2 { get; set; }
		public Int64 Flag3 { get; set; }
		public Int64 Flag4 { get; set; }
	}
}
