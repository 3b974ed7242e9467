#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for BlContactEmail.
    /// </summary>
    [Serializable]
    public class ContactEmail : EntityBase
    {
        /// <summary>
        /// Gets or sets the contact id.
        /// </summary>
        /// <value>The contact id.</value>
        public int ContactId { get; set; }

        /// <summary>
        /// Gets or sets the email id.
        /// </summary>
        /// <value>The email id.</value>
        public int EmailId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is primary.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is primary; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Base line followed by the contact id, the email id and the primary flag.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nContactId = {0}", ContactId);
            value.AppendFormat("\nEmailId = {0}", EmailId);
            value.AppendFormat("\nIsPrimary = {0}", IsPrimary);
            return value.ToString();
        }
    }
}
