#region using

using System;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for BeLeadDeploy.
    /// </summary>
    [Serializable]
    public class LeadDeployData : EntityBase
    {
        /// <summary>
        /// Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets from name.
        /// </summary>
        /// <value>From name.</value>
        public string FromName { get; set; }

        /// <summary>
        /// Gets or sets from email.
        /// </summary>
        /// <value>From email.</value>
        public string FromEmail { get; set; }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        /// <value>The subject.</value>
        public string Subject { get; set; }

        /// <summary>
        /// Gets or sets the body.
        /// </summary>
        /// <value>The body.</value>
        public string Body { get; set; }

        /// <summary>
        /// Stored per site row next to the sender and message fields.
        /// </summary>
        public string SmtpServer { get; set; }
    }
}
