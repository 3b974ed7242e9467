/*
 * Reads and deletes campaign content keyed by content type and content id, optionally narrowed to
 * one pane or to an email template, and also deletes it by site or by template.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface ICampaignContentDao : IDao<CampaignContent>
    {
        CampaignContentCollection GetCampaignContent(ContentType contentType, int contentId);

        void DeleteCampaignContent(ContentType contentType, int contentId);

        CampaignContent GetCampaignContent(ContentType contentType, int contentId, string pane);

        /// <summary>
        /// Adds an email template id to the content type, content id and pane key used by the pane
        /// lookup.
        /// </summary>
        CampaignContent GetTemplatePaneContent(ContentType contentType, int contentId, int emailTemplateId, string pane);
        void DeleteCampaignContentBySiteIdList(int siteId);

        void DeleteCampaignContentOfTemplate(ContentType contentType, int templateId);
    }
}
