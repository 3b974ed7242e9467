/*
 * Reads and deletes the settings of one multimedia item, deletes settings across a whole site, and
 * updates content-modified flags from a last run date that may be null.
 */
using System;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IProductMultimediaItemSettingDao : IDao<Core.Data.Entities.ProductMultimediaItemSetting>
    {
        Collections.ProductMultimediaItemSettingCollection GetProductMultimediaItemSettings(int productMultimediaItemId);
        void DeleteProductMultimediaItemSettings(int productMultimediaItemId);
        void DeleteProductMultimediaItemSettingsBySiteId(int siteId);
        void UpdateProductContentModified(DateTime? taskLastRunDate);
    }
}
