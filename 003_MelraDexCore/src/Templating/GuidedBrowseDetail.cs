using System.Linq;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Templating
{
	/// <summary>
	/// Guide browse detail.
	/// </summary>
	public class GuidedBrowseDetail
	{
        #region Properties

        public GuidedBrowse GuidedBrowse { get;  set; }
        public FixedGuidedBrowse FixedGuidedBrowse { get;  set; }
        public Category Category { get; set; }

        private GuidedBrowseSearchGroupDetailCollection _guidedBrowseSearchGroupDetails = new GuidedBrowseSearchGroupDetailCollection();
        /// <summary>
        /// There is no setter, so callers fill this one collection instance in place.
        /// </summary>
        public GuidedBrowseSearchGroupDetailCollection GroupDetails
        {
            get { return this._guidedBrowseSearchGroupDetails; }
        }
        #endregion

        #region Public Methods 
        /// <summary>
        /// Checks for the Guided Browse Search Group Detaiil is exists (or) not.
        /// </summary>
        /// <param name="groupId">A search group id.</param>
        /// <returns>Returns the true if the Guided Browse Search Group Detail is already exists, otherwise returns the False.</returns>
        public bool Exists(int groupId)
        {
            bool isExists = false;
            // True as soon as one detail carries the id. Duplicates are not prevented.
            if (GroupDetails.FirstOrDefault(x => x.SearchGroupId == groupId) != null)
            {
                isExists = true;
            }
            return isExists;
        }
        /// <summary>
        /// Gets a GuidedBrowseSearchGroupDetail by an Search Group Id
        /// </summary>
        /// <param name="groupId">A search group id.</param>
        /// <returns>Returns a GuidedBrowseSearchGroupDetail by Search Group Id</returns>
        public GuidedBrowseSearchGroupDetail GetGroupDetail(int groupId)
        {
            // Returns null when no detail has the id; with duplicate ids only the first added is
            // returned.
            return GroupDetails.FirstOrDefault(x=> x.SearchGroupId == groupId);
        }
        #endregion
	}
}
