using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// GuidedBrowseSearchGroupInformation will bring back all the information that is needed for a GuidedBrowseSearchGroup's
	/// needed by the administration system for the Guided Browse maintenance screens.  This will include the
	/// GuidedBrowseSearchGroup itself, as well as the GuidedBrowseSearchGroupSearchOptions that are attached to it.
	/// </summary>
	[Serializable]
	public class GuidedBrowseSearchGroupInformation
	{
		/// <summary>
		/// Created with the instance and has no setter, so the option list is never null.
		/// GuidedBrowseSearchGroup itself can be null until it is set, and the
		/// FixedGuidedBrowseInformation filters throw on a null one.
		/// </summary>
		private GuidedBrowseSearchGroupSearchOptionCollection _guidedBrowseSearchGroupSearchOptions = new GuidedBrowseSearchGroupSearchOptionCollection();

		/// <summary>
		/// GuidedBrowseSearchGroup
		/// </summary>
		public GuidedBrowseSearchGroup GuidedBrowseSearchGroup
		{
			get; set; }


		/// <summary>
		/// GuidedBrowseSearchGroupSearchOptions
		/// </summary>
		public GuidedBrowseSearchGroupSearchOptionCollection GuidedBrowseSearchGroupSearchOptions
		{
			get { return _guidedBrowseSearchGroupSearchOptions; }
		}
	}
}
