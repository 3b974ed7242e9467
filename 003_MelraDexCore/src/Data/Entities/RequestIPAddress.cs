using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="RequestIPAddress"/> entity.
    /// </summary>
    [Serializable]
    public class RequestIPAddress : EntityBase
    {

        /// <summary>
        /// Gets or sets the IP Address represented by the Request IP Address.
        /// </summary>
        /// <seealso cref="string"/>
        public String IPAddress { get; set; }

        /// <summary>
        /// Gets or sets the numeric Representation af the IP Address.
        /// </summary>
        /// <seealso cref="int"/>
        public long IPNumeric { get; set; }

        /// <summary>
        /// Gets or sets the Request IP Group the Address is mapped to.
        /// </summary>
        /// <seealso cref="int"/>
        public Int32? RequestIPGroupId { get; set; }

        /// <summary>
        /// Gets or sets the item indicating Blocked Status.
        /// </summary>
        /// <seealso cref="bool"/>
        public BlockedStatus BlockedStatus { get; set; }

        /// <summary>
        /// Gets or sets the item indicating description.
        /// </summary>
        /// <seealso cref="string"/>
        public String Description { get; set; }

        /// <summary>
        /// Gets or sets the item indicating the access code to be used to bypass the 
        /// request blocking.
        /// </summary>
        /// <seealso cref="string"/>
        public String AccessCode { get; set; }

        /// <summary>
        /// Gets or sets the country this IP belongs to
        /// </summary>
        public String Country { get; set; }

        /// <summary>
        /// Gets or sets the owner of the IP
        /// </summary>
        public String Owner { get; set; }

        /// <summary>
        /// Builds and returns a <see cref="string"/> that represents this object.
        /// </summary>
        /// <returns>String that represents this object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // The line labels use "Ip" casing rather than the property names, and nullable values
            // are printed empty when not set.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nIpAddress = {0}", this.IPAddress);
            builder.AppendFormat("\nIpNumeric = {0}", this.IPNumeric);
            // An address with no group prints an empty value here.
            builder.AppendFormat("\nRequestIpGroupId = {0}", this.RequestIPGroupId);
            builder.AppendFormat("\nBlocked = {0}", this.BlockedStatus);
            // Country and Owner are not included in this text.
            builder.AppendFormat("\nDescription = {0}", this.Description);
            // The access code appears in plain text, so this output goes wherever the text is
            // logged.
            builder.AppendFormat("\nAccessCode = {0}", this.AccessCode);

            return builder.ToString();
        }
    }
}
