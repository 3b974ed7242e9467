/*
 * Extends IDao<CampaignTypeEmailTemplate> with a read of the templates for one campaign type. Its
 * deletes are keyed by campaign type id or, in DeleteCampaignTypeEmailTemplateList, by site id.
 */
namespace MelraDex.Core.Data.Dao.Interfaces
{
    #region

    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Data.Entities;

    #endregion

    public interface ICampaignTypeEmailTemplateDao : IDao<CampaignTypeEmailTemplate>
    {
        CampaignTypeEmailTemplateCollection GetCampaignTypeEmailTemplates(int campaignTypeId);

        void DeleteCampaignTypeEmailTemplatesByCampaignTypeId(int campaignTypeId);

        void DeleteCampaignTypeEmailTemplateList(int siteId);
    }
}
