/*
 * Extends IDao for FixedGuidedBrowsePermutation with a read and a delete keyed by fixed guided
 * browse id, plus a delete by site id.
 */
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IFixedGuidedBrowsePermutationDao: IDao<FixedGuidedBrowsePermutation>
    {
        [ClearCache(false)]
        void DeleteFixedGuidedBrowsePermutationByFixedGuidedBrowseId(int fixedGuidedBrowseId);
   
        FixedGuidedBrowsePermutationCollection GetFixedGuidedBrowsePermutationByfixedGuidedBrowseId(int fixedGuidedBrowseId);
        /// <summary>
        /// Unlike the delete by browse id above, this delete carries no ClearCache attribute.
        /// </summary>
        void DeleteFixedGuidedBrowsePermutationBySiteId(int siteId);
    }
}
