namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an Public User entity in VP.
    /// </summary>
    [Serializable]
    public class PublicUser : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the Site Id.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets and sets the Email.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets and sets the EmailOptOut (for softly deleting their email address).
        /// </summary>
        public bool EmailOptOut { get; set; }

        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Public User.</returns>
        public override String ToString()
        {
            // EmailOptOut is not printed, so the output does not show whether the email has been
            // soft-deleted.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nSiteId = {0}", this.SiteId);
            builder.AppendFormat("\nEmail = {0}", this.Email);
            return builder.ToString();
        }
    }
}
