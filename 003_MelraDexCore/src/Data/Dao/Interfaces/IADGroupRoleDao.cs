/*
 * Data access for ADGroupRole entities, adding to the generic IDao a query for the full list and a
 * query filtered by groups.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;


namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Summary description for IADGroupRoleDao
    /// </summary>
    public interface IADGroupRoleDao : IDao<ADGroupRole>
    {
        ADGroupRoleCollection GetADGroupRoleList();
        /// <summary>
        /// All groups come in as one string; the implementation sets how it is split.
        /// </summary>
        ADGroupRoleCollection GetADGroupRoleListByGroups(string adgroups);
    }
}
