/*
 * Extends IDao<AdvertisementType> with listing and deleting a site's advertisement types, both
 * keyed by site id.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IAdvertisementTypeDao : IDao<AdvertisementType>
    {
        AdvertisementTypeCollection GetAdvertisementTypeList(int siteId);

        void DeleteAdvertisementTypeListBySiteId(int siteId);
    }
}
