#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for BlContactWebsite.
    /// </summary>
    [Serializable]
    public class ContactWebsite : EntityBase
    {
        /// <summary>
        /// Gets or sets the contact id.
        /// </summary>
        /// <value>The contact id.</value>
        public int ContactId { get; set; }

        /// <summary>
        /// Gets or sets the website id.
        /// </summary>
        /// <value>The website id.</value>
        public int WebsiteId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is primary.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is primary; otherwise, <c>false</c>.
        /// </value>
        public bool IsPrimary { get; set; }

        /// <summary>
        /// Base line followed by the contact id, the website id and the primary flag.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nContactId = {0}", ContactId);
            value.AppendFormat("\nWebsiteId = {0}", WebsiteId);
            value.AppendFormat("\nIsPrimary = {0}", IsPrimary);
            return value.ToString();
        }
    }
}
