using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    /// <summary>
    /// Contains methods for manipulating <see cref="EmailTemplatePane" /> objects.
    /// </summary>
    public interface IEmailTemplatePaneDao : IDao<EmailTemplatePane>
    {
        /// <summary>
        /// Gets the email template panes.
        /// </summary>
        /// <param name="emailTemplateId">The email template id.</param>
        /// <returns>The email template panes.</returns>
        EmailTemplatePaneCollection GetEmailTemplatePanes(int emailTemplateId);

        /// <summary>
        /// Deletes the email template panes.
        /// </summary>
        /// <param name="emailTemplateId">The email template id.</param>
        void DeleteEmailTemplatePanes(int emailTemplateId);

        /// <summary>
        /// Deletes the email template panes.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        void DeleteEmailTemplatePanesBySiteId(int siteId);
    }
}
