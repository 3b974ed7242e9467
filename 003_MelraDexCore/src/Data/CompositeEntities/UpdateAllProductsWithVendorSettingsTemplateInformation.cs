/*
 * Wraps a single vendor settings template id, which is zero when not assigned.
 */
using System;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// UpdateAllProductsWithVendorSettingsTemplateInformation
	/// </summary>
	[Serializable]
	public class UpdateAllProductsWithVendorSettingsTemplateInformation
	{
		/// <summary>
		/// VendorSettingsTemplateId
		/// </summary>
		public int VendorSettingsTemplateId
		{
			get; set; }
	}
}
