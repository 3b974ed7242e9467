namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an Public User Login entity in VP.
    /// </summary>
    [Serializable]
    public class PublicUserLogin : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the PublicUserId.
        /// </summary>
        public int PublicUserId { get; set; }

        /// <summary>
        /// Gets and sets the SiteId.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets and sets the Email.
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Gets and sets the Password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets and sets the PasswordResetKey.
        /// </summary>
        public string PasswordResetKey { get; set; }

        /// <summary>
        /// Gets and sets the PasswordResetTimestamp.
        /// </summary>
        public DateTime? PasswordResetTimestamp { get; set; }
        
        /// <summary>
        /// Gets and sets the LastLoginAttemptTime.
        /// </summary>
        public DateTime? LastLoginAttemptTime { get; set; }

        /// <summary>
        /// Gets and sets the LoginAttempts.
        /// </summary>
        public int LoginAttempts { get; set; }

        /// <summary>
        /// Gets and sets the IsLocked flag.
        /// </summary>
        public bool IsLocked { get; set; }
        
        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Public User Login.</returns>
        public override String ToString()
        {
            // LastLoginAttemptTime, LoginAttempts and IsLocked are not printed. A null
            // PasswordResetTimestamp prints as empty text.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nPublicUserId = {0}", this.PublicUserId);
            builder.AppendFormat("\nSiteId = {0}", this.SiteId);
            builder.AppendFormat("\nEmail = {0}", this.Email);
            // Password and PasswordResetKey are masked, so this text never contains what
            // those properties hold.
            builder.AppendFormat("\nPassword = {0}", this.Password == null ? null : "********");
            builder.AppendFormat("\nPasswordResetKey = {0}", this.PasswordResetKey == null ? null : "********");
            builder.AppendFormat("\nPasswordResetTimeStamp = {0}", this.PasswordResetTimestamp);
            return builder.ToString();
        }
    }
}
