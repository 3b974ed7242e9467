using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Life cycle changes of content: the dated display status changes of products (start and end
    /// dates, new rank) that the scheduler applies.
    /// </summary>
    public class LifeCycleService : ServiceBase
    {
        /// <summary>
        /// Deletes every life cycle (display status) change of the site's products. Runs before the
        /// content itself is removed, because the changes refer to it.
        /// </summary>
        /// <param name="siteId">Site id</param>
        public void DeleteLifeCycleChangeListBySiteId(int siteId)
        {
            IProductDisplayStatusDao productDisplayStatusDao = DaoFactory.CreateDao<IProductDisplayStatusDao>();
            ProductDisplayStatusCollection lifeCycleChanges = productDisplayStatusDao.GetProductDisplayStatusListBySiteId(siteId);

            foreach (ProductDisplayStatus lifeCycleChange in lifeCycleChanges)
            {
                productDisplayStatusDao.DeleteById(lifeCycleChange.Id);
            }
        }
    }
}
