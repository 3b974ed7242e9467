using System;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Maps a Region to Locations.
	/// This mapping table takes in a more traditional way of
	/// managing the relationship between objects by using primary 
	/// keys and foreign keys.
    /// <remarks>
    /// BackingTable: rgn_RegionLocation
    /// </remarks>
	/// </summary>
	[Serializable]
	public class RegionLocation : EntityBase
	{
		/// <summary>
		/// Gets or sets the Region Id
		/// </summary>
		public int RegionId { get; set; }

		/// <summary>
		/// Gets or sets the LocationId.
		/// </summary>
		/// <seealso cref="int"/>
		public int LocationId { get; set; }
	}
}
