#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for BlContactPhone.
    /// </summary>
    [Serializable]
    public class ContactPhone : EntityBase
    {
        /// <summary>
        /// Gets or sets the contact id.
        /// </summary>
        /// <value>The contact id.</value>
        public int ContactId { get; set; }

        /// <summary>
        /// Gets or sets the phone id.
        /// </summary>
        /// <value>The phone id.</value>
        public int PhoneId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is primary.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is primary; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Base line followed by the contact id, the phone id and the primary flag.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nContactId = {0}", ContactId);
            value.AppendFormat("\nPhoneId = {0}", PhoneId);
            value.AppendFormat("\nIsPrimary = {0}", IsPrimary);
            return value.ToString();
        }
    }
}
