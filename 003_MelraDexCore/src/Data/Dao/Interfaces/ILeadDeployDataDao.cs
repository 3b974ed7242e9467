/*
 * Adds to IDao for LeadDeployData a read returning one LeadDeployData per site id, and a site-wide
 * delete.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface ILeadDeployDataDao : IDao<LeadDeployData>
    {
        LeadDeployData GetLeadDeployData(int siteId);
        void DeleteLeadDeployDataListBySiteId(int siteId);
    }
}
