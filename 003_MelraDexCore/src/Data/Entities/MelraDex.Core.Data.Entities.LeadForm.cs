namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents a form entity in VP.
    /// </summary>
    [Serializable]
    public class LeadForm : EntityBase
    {
        #region Properties

        /// <summary>
        /// Represents the SiteId.
        /// </summary>
        public int? SiteId { get; set; }

        /// <summary>
        /// Gets and sets the Content Id.
        /// </summary>
        public int? ContentId { get; set; }

        /// <summary>
        /// Gets and sets the ContentTypeId.
        /// </summary>
        public int? ContentTypeId { get; set; }

        /// <summary>
        /// Gets and sets the ActionId.
        /// </summary>
        public int? ActionId { get; set; }

        /// <summary>
        /// Gets and sets the logged in user flag (for Link to Read action forms).
        /// </summary>
        public bool IsForLoggedInUser { get; set; }

        /// <summary>
        /// Gets and sets the Definition.
        /// </summary>
        public string Definition { get; set; }

        /// <summary>
        /// Gets and sets the ThankMsg.
        /// </summary>
        public string ThankMsg { get; set; }

        /// <summary>
        /// Gets and sets the EmailBody.
        /// </summary>
        public string EmailBody { get; set; }

        /// <summary>
        /// Gets and sets the EmailSubject.
        /// </summary>
        public string EmailSubject { get; set; }

        /// <summary>
        /// Gets and sets the Title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the ConfirmationEmailTemplate.
        /// </summary>
        public string ConfirmationEmailTemplate { get; set; }
        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Lead Form.</returns>
        public override String ToString()
        {
            // IsForLoggedInUser, Title and ConfirmationEmailTemplate are not printed. Null values
            // among the nullable ids print as empty text.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nSiteId = {0}", this.SiteId);
            builder.AppendFormat("\nContentId = {0}", this.ContentId);
            builder.AppendFormat("\nContentTypeId = {0}", this.ContentTypeId);
            builder.AppendFormat("\nActionId = {0}", this.ActionId);
            builder.AppendFormat("\nDefinition = {0}", this.Definition);
            builder.AppendFormat("\nThankMsg = {0}", this.ThankMsg);
            builder.AppendFormat("\nEmailBody = {0}", this.EmailBody);
            builder.AppendFormat("\nEmailSubject = {0}", this.EmailSubject);

            return builder.ToString();
        }
    }
}
