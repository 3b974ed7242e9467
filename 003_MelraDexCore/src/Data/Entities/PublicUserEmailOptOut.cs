using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="PublicUserEmailOptOut"/> entity.
    /// </summary>
    [Serializable]
    public class PublicUserEmailOptOut : EntityBase
    {
        /// <summary>
        /// Gets or sets the PublicUserId.
        /// </summary>
        /// <seealso cref="int"/>
        public int PublicUserId { get; set; }

        /// <summary>
        /// Gets or sets the feedback associated with this PublicUserEmailOptOut.
        /// </summary>
        /// <seealso cref="string"/>
        public string Feedback { get; set; }

        /// <summary>
        /// Gets or sets the fields specified by public user.
        /// </summary>
        /// <seealso cref="string"/>
        public string UserFields { get; set; }

        /// <summary>
        /// Builds and returns a string that represents the 
        /// <see cref="PublicUserEmailOptOut"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="PublicUserEmailOptOut"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each field is appended after the base description on a line that starts with "\n".
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nPublicUserId = {0}", this.PublicUserId);
            // UserFields is not included in the text, so two opt-outs that differ only in that
            // field print the same.
            builder.AppendFormat("\nFeedback = {0}", this.Feedback);
            return builder.ToString();
        }
    }
}
