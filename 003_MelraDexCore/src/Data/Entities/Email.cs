#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents the email.
    /// </summary>
    [Serializable]
    public class Email : EntityBase
    {
        /// <summary>
        /// Gets or sets the type of the contact.
        /// </summary>
        /// <value>The type of the contact.</value>
        public ContactType ContactType { get; set; }

        /// <summary>
        /// Gets or sets the email address.
        /// </summary>
        /// <value>The email address.</value>
        public string EmailAddress { get; set; }

        /// <summary>
        /// Base line followed by the contact type and the address.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nContactType = {0}", ContactType);
            value.AppendFormat("\nEmailAddress = {0}", EmailAddress);
            return value.ToString();
        }
    }
}
