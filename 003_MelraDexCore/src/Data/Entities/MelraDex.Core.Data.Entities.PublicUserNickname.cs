namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an Public User Nickname entity in VP.
    /// </summary>
    [Serializable]
    public class PublicUserNickname : EntityBase
    {
        /// <summary>
        /// Gets and sets the PublicUserId.
        /// </summary>
        public int PublicUserId { get; set; }

        /// <summary>
        /// Gets and sets the Nickname.
        /// </summary>
        public string Nickname { get; set; }

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Public User Nickname.</returns>
        public override String ToString()
        {
            // Nickname prints as empty text when null.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nPublicUserId = {0}", this.PublicUserId);
            builder.AppendFormat("\nNickname = {0}", this.Nickname);
            return builder.ToString();
        }
    }
}
