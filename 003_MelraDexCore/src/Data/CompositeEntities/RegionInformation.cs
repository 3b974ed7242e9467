/*
 * Pairs a region with its collection of region locations.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// RegionInformation
	/// </summary>
	[Serializable]
	public class RegionInformation
	{
		/// <summary>
		/// Created with the object and exposed only through a getter, so RegionLocations is filled
		/// in place and no code here sets it to null.
		/// </summary>
		private RegionLocationCollection _regionLocations = new RegionLocationCollection();

		/// <summary>
		/// Region
		/// </summary>
		public Region Region
		{
			get; set; }

		/// <summary>
		/// RegionLocations
		/// </summary>
		public RegionLocationCollection RegionLocations
		{
			get { return _regionLocations; }
		}
	}
}
