using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Service for ad types and ad slots; a fresh data access object is made on every call.
    /// </summary>
    public class AdvertisementService : ServiceBase, IAdvertisementService
    {
        /// <summary>
        /// Gets the advertisement type for the given id.
        /// </summary>
        /// <param name="advertisementTypeId">AdvertisementType Id</param>
        /// <returns>AdvertisementType object</returns>
        public AdvertisementType GetAdvertisementType(int advertisementTypeId)
        {
            return DaoFactory.CreateDao<IAdvertisementTypeDao>().GetById(advertisementTypeId);
        }

        /// <summary>
        ///  Saves an advertisement type entity.
        /// </summary>
        /// <param name="advertisementType"></param>
        public void SaveAdvertisementType(AdvertisementType advertisementType)
        {
            DaoFactory.CreateDao<IAdvertisementTypeDao>().Save(advertisementType);
        }

        /// <summary>
        ///  Gets the list of advertisement type entity.
        /// </summary>
        public AdvertisementTypeCollection GetAdvertisementTypeList(int siteId)
        {
            // The data layer may return null when a site has no ad types.
            var collection = DaoFactory.CreateDao<IAdvertisementTypeDao>().GetAdvertisementTypeList(siteId);
            // Never returns null, so callers can enumerate the result without a null check.
            return collection ?? new AdvertisementTypeCollection();
        }

        /// <summary>
        /// Gets the Advertisement for the given advertisementType Id
        /// </summary>
        /// <param name="advertisementTypeId">Advertisement type id</param>
        public AdvertisementInformation GetRandomAdvertisement(int advertisementTypeId)
        {
            // Both data access objects are made up front even though the URL one is used only when
            // a slot is found.
            var advertisementSlotDao = DaoFactory.CreateDao<IAdvertisementSlotDao>();
            var urlDao = DaoFactory.CreateDao<IUrlDao>();

            // Always returns an object, never null; AdSlot and AdUrl stay null when no slot exists
            // for the type.
            var advertisementInformation = new AdvertisementInformation();
            advertisementInformation.AdSlot = advertisementSlotDao.GetRandomAdvertisementSlot(advertisementTypeId);
            if (advertisementInformation.AdSlot != null)
            {
                // The URL is looked up only after a slot is found, since its id comes from
                // AdSlot.UrlId.
                advertisementInformation.AdUrl = urlDao.GetById(advertisementInformation.AdSlot.UrlId);
            }
            return advertisementInformation;
        }

        /// <summary>
        ///  Saves an advertisement slot.
        /// </summary>
        /// <param name="advertisementSlot"></param>
        public void SaveAdvertisementSlot(AdvertisementSlot advertisementSlot)
        {
            DaoFactory.CreateDao<IAdvertisementSlotDao>().Save(advertisementSlot);
        }

        /// <summary>
        /// Gets the Advertisement By Vendor id.
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        public AdvertisementSlotCollection GetAdvertisementSlotsByVendor(int vendorId)
        {
            return DaoFactory.CreateDao<IAdvertisementSlotDao>().GetAdvertisementSlotsByVendor(vendorId);
        }

        /// <summary>
        /// Gets the Advertisement Slots By AdvertisementTypeId.
        /// </summary>
        /// <param name="advertisementTypeId">Advertisement Type Id</param>
        public AdvertisementSlotCollection GetAdvertisementSlotByAdvertisementType(int advertisementTypeId)
        {
            return DaoFactory.CreateDao<IAdvertisementSlotDao>().GetAdvertisementSlotByAdvertisementType(advertisementTypeId);
        }

        /// <summary>
        /// Gets the Advertisement for the given id
        /// </summary>
        /// <param name="id">Advertisement id</param>
        public AdvertisementSlot GetAdvertisementSlot(int id)
        {
            return DaoFactory.CreateDao<IAdvertisementSlotDao>().GetById(id);
        }

        /// <summary>
        /// Removes a single slot by id; slots for a whole site are removed by
        /// DeleteAdvertisementSlots.
        /// </summary>
        public void DeleteAdSlot(int advertisementSlotId)
        {
            DaoFactory.CreateDao<IAdvertisementSlotDao>().DeleteById(advertisementSlotId);
        }


        #region Methods for Site Reset

        /// <summary>
        /// Run by the site reset before DeleteAdvertisementTypes, so slots go before the types they
        /// belong to.
        /// </summary>
        public void DeleteAdvertisementSlots(int siteId)
        {
            DaoFactory.CreateDao<IAdvertisementSlotDao>().DeleteAdvertisementSlotListBySiteId(siteId);
        }

        /// <summary>
        /// Run last in the advertisement reset, after slots and click-throughs for the site are
        /// gone.
        /// </summary>
        public void DeleteAdvertisementTypes(int siteId)
        {
            DaoFactory.CreateDao<IAdvertisementTypeDao>().DeleteAdvertisementTypeListBySiteId(siteId);
        }

        #endregion
    }
}
