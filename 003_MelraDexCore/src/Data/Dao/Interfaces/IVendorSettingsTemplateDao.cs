/*
 * Extends the generic IDao<VendorSettingsTemplate> contract with lookups by category and vendor, a
 * paged name search, deletion by site, loading a template's hierarchy into a sync DTO, and a pair
 * of calls that find templates flagged as modified and reset that flag.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Dto.Sync.RapidMasterDataSync;
using MelraDex.Core.Data.Entities;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IVendorSettingsTemplateDao : IDao<VendorSettingsTemplate>
    {
        VendorSettingsTemplate GetVendorSettingsTemplate(string categoryID, int vendorID);
        VendorSettingsTemplateCollection GetVendorSettingsTemplateByVendorIdTemplateNamePageList(int vendorId, string searchName, int pageSize, int pageIndex);
        VendorSettingsTemplateCollection GetVendorSettingsTemplateByVendorIdList(int vendorId);
        void DeleteVendorSettingsTemplatesBySiteId(int siteId);
        VendorSettingTemplateSyncDto GetPopulatedVendorSettingTemplateHierarchy(int vendorSettingTemplateId);
        List<int> GetModifiedVendorSettingsTemplateIds(int batchSize);
        /// <summary>
        /// Takes the template ids as one string, while GetModifiedVendorSettingsTemplateIds returns
        /// a List&lt;int&gt;, so a caller passing one to the other must join the ids; the
        /// implementation sets the expected format.
        /// </summary>
        void UpdateModifiedStatusOfVendorSettingsTemplates(string vendorSettingsTemplateIds, bool contentModified);
    }
}
