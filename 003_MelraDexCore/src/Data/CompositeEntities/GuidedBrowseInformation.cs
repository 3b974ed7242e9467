using System;
using System.Text;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// GuidedBrowseInformation will bring back all the information that is needed for a GuidedBrowse.
	/// For instance the GuidedBrowse itself, the Category, the GuidedBrowse, and the GuidedBrowseSearchGroups
	/// that are attached to the GuidedBrowse.
	/// </summary>
	[Serializable]
	public class GuidedBrowseInformation
	{
		/// <summary>
		/// Read-only collections created up front, so they are never null and callers add to them
		/// in place.
		/// </summary>
		private GuidedBrowseSearchGroupInformationCollection _guidedBrowseSearchGroups = new GuidedBrowseSearchGroupInformationCollection();
		private ContentParameterCollection _contentParameters = new ContentParameterCollection();

		/// <summary>
		/// Category
		/// </summary>
		public Category Category
		{
			get; set; }

		/// <summary>
		/// GuidedBrowse
		/// </summary>
		public GuidedBrowse GuidedBrowse
		{
			get; set; }

		/// <summary>
		/// ContentParameters
		/// </summary>
		public ContentParameterCollection ContentParameters
		{
			get { return _contentParameters; }
		}

		/// <summary>
		/// GuidedBrowseSearchGroups
		/// </summary>
		public GuidedBrowseSearchGroupInformationCollection GuidedBrowseSearchGroups
		{
			get { return _guidedBrowseSearchGroups; }
		}

		/// <summary>
		/// ToString
		/// </summary>
		public override string ToString()
		{
			// Throws if Category or GuidedBrowse is null. The layout matches
			// FixedGuidedBrowseInformation, except the browse block adds PageSize and
			// StartingMethod.
			StringBuilder contentInfo = new StringBuilder();

			contentInfo.Append("{");
			contentInfo.Append("Category:{" + Category.Id  + "}");

			// StartingMethod is cast to int, so the numeric enum value is written rather than its
			// name, e.g. "GuidedBrowse:{5,True,25,1}".
			contentInfo.Append("GuidedBrowse:{" + GuidedBrowse.Id  + "," + GuidedBrowse.Enabled + "," +
				GuidedBrowse.PageSize + "," + (int)GuidedBrowse.StartingMethod + "}");

			contentInfo.Append("GuidedBrowseSearchGroups:{");
			foreach (GuidedBrowseSearchGroupInformation currentGuidedBrowseSearchGroup in GuidedBrowseSearchGroups)
			{
				GuidedBrowseSearchGroup searchGroup = currentGuidedBrowseSearchGroup.GuidedBrowseSearchGroup;

				contentInfo.Append("SearchGroup:{" + searchGroup.Id + "," + searchGroup.Enabled + "," + searchGroup.IncludeAllOptions + "," +
					searchGroup.SortOrder + "}");

				contentInfo.Append("SearchOptions:{");
				foreach (GuidedBrowseSearchGroupSearchOption guidedBrowseSearchGroupSearchOption in
					currentGuidedBrowseSearchGroup.GuidedBrowseSearchGroupSearchOptions)
				{
					// Empty option lists still write "SearchOptions:{}".
					contentInfo.Append("{" + guidedBrowseSearchGroupSearchOption.SearchOptionId + "}");
				}
				contentInfo.Append("}");
			}
			contentInfo.Append("}");
			contentInfo.Append("}");

			return contentInfo.ToString();
		}
	}
}
