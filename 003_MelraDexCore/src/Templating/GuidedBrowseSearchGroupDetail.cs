using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Templating
{
	/// <summary>
	/// Guided browse search group details.
	/// </summary>
	public class GuidedBrowseSearchGroupDetail
	{
        #region Properties
        /// <summary>
        /// Get the Search Group Id
        /// </summary>
		public int SearchGroupId { get; set; }
        /// <summary>
        /// Gets the guided browse search group.
        /// </summary>
        public GuidedBrowseSearchGroup GuidedBrowseSearchGroup { get;  set; }
        /// <summary>
        /// Gets the search group.
        /// </summary>
        public SearchGroup SearchGroup { get; set; }
        /// <summary>
        /// Gets the search option.
        /// </summary>
        public string SearchOption { get; set; }
        #endregion
	}
}
