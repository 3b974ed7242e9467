/*
 * Bundles a category, a fixed guided browse, its search groups with their option links, content
 * parameters, metadata and a fixed URL into one serializable object. All search groups live in one
 * owned collection. PrimarySearchGroups, SecondarySearchGroups and NoneSearchGroups filter it by
 * navigation level, and AlphabeticalSearchGroup picks one group from it by list type. Callers fill
 * the get-only collections in place, and ToString flattens the category, the browse and the groups
 * into a brace-delimited string.
 */
using System;
using System.Linq;
using System.Text;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// FixedGuidedBrowseInformation will bring back all the information that is needed for a FixedGuidedBrowse.
	/// For instance the FixedGuidedBrowse itself, the Category, the GuidedBrowse, and the GuidedBrowseSearchGroups
	/// that are attached to the FixedGuidedBrowse.
	/// </summary>
	[Serializable]
	public class FixedGuidedBrowseInformation
	{
		/// <summary>
		/// Created with the object and exposed only through a getter. No code here reassigns it, so
		/// callers add groups to this instance, and every filtered view below reads from it.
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
		/// FixedGuidedBrowse
		/// </summary>
		public FixedGuidedBrowse FixedGuidedBrowse
		{
			get; set; }


		/// <summary>
		/// GuidedBrowseSearchGroups
		/// </summary>
		public GuidedBrowseSearchGroupInformationCollection GuidedBrowseSearchGroups
		{
			get { return _guidedBrowseSearchGroups; }
		}


		/// <summary>
		/// PrimarySearchGroups
		/// </summary>
		public GuidedBrowseSearchGroupInformationCollection PrimarySearchGroups
		{ get
			{
				// Builds a fresh collection on each read. Adding to the returned collection does
				// not change GuidedBrowseSearchGroups, and later changes to the source do not show
				// up in a result read earlier. Every stored item must have GuidedBrowseSearchGroup
				// set, because the filter dereferences it.
				GuidedBrowseSearchGroupInformationCollection limitedSearchGroups =
					new GuidedBrowseSearchGroupInformationCollection();

				limitedSearchGroups.AddRange(_guidedBrowseSearchGroups
					.Where(x => x.GuidedBrowseSearchGroup.NavigationLevel == NavigationLevel.Primary));
				return limitedSearchGroups;
			}
		}


		/// <summary>
		/// SecondarySearchGroups
		/// </summary>
		public GuidedBrowseSearchGroupInformationCollection SecondarySearchGroups
		{ get
			{
				GuidedBrowseSearchGroupInformationCollection limitedSearchGroups =
					new GuidedBrowseSearchGroupInformationCollection();

				// Same filtering as PrimarySearchGroups, keeping Secondary-level groups in their
				// stored order.
				limitedSearchGroups.AddRange(_guidedBrowseSearchGroups
					.Where(x => x.GuidedBrowseSearchGroup.NavigationLevel == NavigationLevel.Secondary));

				return limitedSearchGroups;
			}
		}


		/// <summary>
		/// NoneSearchGroups
		/// </summary>
		public GuidedBrowseSearchGroupInformationCollection NoneSearchGroups
		{ get
			{
				GuidedBrowseSearchGroupInformationCollection limitedSearchGroups =
					new GuidedBrowseSearchGroupInformationCollection();

				limitedSearchGroups.AddRange(_guidedBrowseSearchGroups
					.Where(x => x.GuidedBrowseSearchGroup.NavigationLevel == NavigationLevel.None));

				return limitedSearchGroups;
			}
		}


		/// <summary>
		/// AlphabeticalSearchGroup
		/// </summary>
		public GuidedBrowseSearchGroupInformation AlphabeticalSearchGroup
				{ get
			{
				// Returns the first group in stored order whose list type is AlphabeticalIndex, or
				// null when none matches. Any later alphabetical groups are ignored.
				return _guidedBrowseSearchGroups.FirstOrDefault(x =>
					x.GuidedBrowseSearchGroup.ListType == ListType.AlphabeticalIndex);
			}
		}

		/// <summary>
		/// ContentParameters
		/// </summary>
		public ContentParameterCollection ContentParameters
		{
			get { return _contentParameters; }
		}

		/// <summary>
		/// Metadata
		/// </summary>
		public ContentMetadata Metadata
		{
			get; set; }

		/// <summary>
		/// FixedUrl
		/// </summary>
		public FixedUrl FixedUrl
		{
			get; set; }


		/// <summary>
		/// ToString
		/// </summary>
		public override string ToString()
		{
			// Category and FixedGuidedBrowse are dereferenced without checks, so both must be set
			// before calling. Entries are appended with no separator between them. For example,
			// category 5, enabled browse 7 with segment size 20, and one enabled group 3 with
			// IncludeAllOptions false, sort order 1 and options 11 and 12 give
			// {Category:{5}FixedGuidedBrowse:{7,True,20}GuidedBrowseSearchGroups:{SearchGroup:{3,True,False,1}SearchOptions:{{11}{12}}}}.
			// ContentParameters, Metadata and FixedUrl are left out.
			StringBuilder contentInfo = new StringBuilder();

			contentInfo.Append("{");
			contentInfo.Append("Category:{" + Category.Id  + "}");

			contentInfo.Append("FixedGuidedBrowse:{" + FixedGuidedBrowse.Id  + "," + FixedGuidedBrowse.Enabled + "," +
				 FixedGuidedBrowse.SegmentSize + "}");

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
