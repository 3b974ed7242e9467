using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// VanityInformation
	/// </summary>
	[Serializable]
	public class VanityInformation
	{
		/// <summary>
		/// VanityUrl
		/// </summary>
		public VanityUrl VanityUrl
		{
			get; set; }

		/// <summary>
		/// TotalViews
		/// </summary>
		public int TotalViews
		{
			// Defaults to 0.
			get; set; }
	}
}
