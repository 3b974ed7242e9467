using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Advertisement slots and types are identified by int ids. The site-wide Delete methods take a
    /// siteId.
    /// </summary>
    public interface IAdvertisementService
    {
        /// <summary>
        /// This deletes one slot by its id. DeleteAdvertisementSlots removes all slots for a site.
        /// </summary>
        void DeleteAdSlot(int advertisementSlotId);

        void DeleteAdvertisementSlots(int siteId);

        void DeleteAdvertisementTypes(int siteId);

        AdvertisementSlot GetAdvertisementSlot(int id);

        AdvertisementSlotCollection GetAdvertisementSlotByAdvertisementType(int advertisementTypeId);

        AdvertisementSlotCollection GetAdvertisementSlotsByVendor(int vendorId);

        /// <summary>
        /// Gets info about a particular advertisement type.
        /// </summary>
        /// <param name="advertisementTypeId">The advertisement type ID to query.</param>
        /// <returns>Returned <c>AdvertisementType</c> based on the id.</returns>
        AdvertisementType GetAdvertisementType(int advertisementTypeId);

        /// <summary>
        /// Gets all advertisement types based on supplied site ID.
        /// </summary>
        /// <param name="siteId">Identity of the site.</param>
        /// <returns>Returns <c>AdvertisementTypeCollection</c>, collection of <c>AdvertisementType</c>.</returns>
        AdvertisementTypeCollection GetAdvertisementTypeList(int siteId);

        /// <summary>
        /// Takes a type id, not a slot id. The result is picked at random among the advertisements
        /// of that type.
        /// </summary>
        AdvertisementInformation GetRandomAdvertisement(int advertisementTypeId);

        void SaveAdvertisementSlot(AdvertisementSlot advertisementSlot);

        void SaveAdvertisementType(AdvertisementType advertisementType);
    }
}
