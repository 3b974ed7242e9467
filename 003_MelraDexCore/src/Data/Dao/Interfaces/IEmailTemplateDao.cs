using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="EmailTemplate" /> objects.
    /// </summary>
    public interface IEmailTemplateDao : IDao<EmailTemplate>
    {
        /// <summary>
        /// Gets the email templates for a particular site.
        /// </summary>
        /// <param name="siteId">The id of the site.</param>
        /// <returns>The email templates for a particular site.</returns>
        EmailTemplateCollection GetEmailTemplates(int siteId);
        /// <summary>
        /// Gets the templates of a site ordered by the given column and direction, both passed as
        /// plain strings.
        /// </summary>
        EmailTemplateCollection GetEmailTemplatesWithSorting(int siteId, string sortBy, string sortOrder);
        /// <summary>
        /// Gets the templates of one campaign type, not limited to one site.
        /// </summary>
        EmailTemplateCollection GetEmailTemplatesByCampaignTypeId(int campaignTypeId);

        /// <summary>
        /// Deletes all email templates for a particular site.
        /// </summary>
        /// <param name="siteId">The id of the site.</param>
        void DeleteEmailTemplateList(int siteId);
    }
}
