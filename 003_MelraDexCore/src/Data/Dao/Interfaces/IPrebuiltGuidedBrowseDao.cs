/*
 * Declares PrebuiltGuidedBrowse access over IDao. Every member is keyed by a GuidedBrowseType and
 * guided browse id pair, except the id update, which takes two ids. The readers differ in which
 * option strings they take: previous options, browse options, both, or a main index selection with
 * browse options.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IPrebuiltGuidedBrowseDao: IDao<PrebuiltGuidedBrowse>
    {
        PrebuiltGuidedBrowseCollection GetPrebuiltGuidedBrowseSearchInformation
            (
                GuidedBrowseType guidedBrowseType, int guidedBrowseId,
                string mainIndexSelection, string browseSearchOptions
            );

        PrebuiltGuidedBrowseCollection GetAllPrebuiltGuidedBrowseWithPreSearchInformation
            (
                GuidedBrowseType guidedBrowseType, int guidedBrowseId,
                string previousSearchOptions
            );

        PrebuiltGuidedBrowseCollection GetAllPrebuiltGuidedBrowseWithPostSearchInformation
            (
                GuidedBrowseType guidedBrowseType, int guidedBrowseId,
                string browseSearchOptions
            );

        PrebuiltGuidedBrowseCollection GetAllPrebuiltGuidedBrowseWithPreAndPostSearchInformation
            (
                GuidedBrowseType guidedBrowseType, int guidedBrowseId,
                string previousSearchOptions, string browseSearchOptions
            );

        /// <summary>
        /// Returns a single entry rather than a collection, picked additionally by rangeIndex.
        /// </summary>
        PrebuiltGuidedBrowse GetPrebuiltGuidedBrowseSegment
            (
                GuidedBrowseType guidedBrowseType, int guidedBrowseId,
                string mainIndexSelection, string browseSearchOptions, int rangeIndex
            );

        void DeletePrebuiltGuidedBrowse(GuidedBrowseType guidedBrowseType, int guidedBrowseId);
    
        /// <summary>
        /// The first id is named as temporary and the second as real. Only ids are passed, with no
        /// GuidedBrowseType.
        /// </summary>
        void UpdatePrebuiltGuidedBrowseGuidedBrowseId( int tempGuidedBrowseId, int realGuidedBrowseId );

        PrebuiltGuidedBrowseCollection GetValidPrebuiltFixedGuidedBrowsesWithOptions
            (
                GuidedBrowseType guidedBrowseType, int guidedBrowseId,
                string filter
            );

        /// <summary>
        /// Takes only the type and id, with no option strings.
        /// </summary>
        PrebuiltGuidedBrowseCollection GetPrebuiltGuidedBrowsePermutations
            (
                GuidedBrowseType guidedBrowseType, int guidedBrowseId
            );
    }
}
