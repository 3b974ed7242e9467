/*
 * Reads advertisement slots by advertisement type or by vendor, returns one slot per type, and
 * deletes a site's slots.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IAdvertisementSlotDao : IDao<AdvertisementSlot>
    {
        AdvertisementSlotCollection GetAdvertisementSlotByAdvertisementType(int advertisementTypeId);

        AdvertisementSlotCollection GetAdvertisementSlotsByVendor(int vendorId);

        /// <summary>
        /// Returns a single slot for the type, where GetAdvertisementSlotByAdvertisementType
        /// returns a collection.
        /// </summary>
        AdvertisementSlot GetRandomAdvertisementSlot(int advertisementTypeId);

        void DeleteAdvertisementSlotListBySiteId(int siteId);
    }
}
