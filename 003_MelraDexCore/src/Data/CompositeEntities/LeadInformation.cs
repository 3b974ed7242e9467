using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object holding core.Lead entities together with
	/// their associated lead field information.
	///</summary>
	[Serializable]
	public class LeadInformation
	{
		/// <summary>
		/// Both collections are created eagerly, so Leads and Fields are never null and start
		/// empty.
		/// </summary>
		private LeadCollection _leadCollection = new LeadCollection() ;
		private LeadFieldInformationCollection _leadFieldInformationCollection = new LeadFieldInformationCollection();
		#region Properties
        
		/// <summary>
		/// Gets the core.LeadCollection collection property.
		///</summary>
		public LeadCollection Leads
		{
			// Leads and Fields are separate lists; nothing here links a lead to its field entries.
			get { return _leadCollection; }
		}
		/// <summary>
		/// Gets the core.LeadFieldInformationCollection collection property.
		///</summary>
		public LeadFieldInformationCollection Fields
		{
			get { return _leadFieldInformationCollection; }
		}
		#endregion

		#region Constructors

		/// <summary>
		/// There is no settable property; data goes only into the two collections.
		/// </summary>
		public LeadInformation()
		{
		}

		#endregion
	}
}
