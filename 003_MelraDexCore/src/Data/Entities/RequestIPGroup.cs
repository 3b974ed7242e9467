using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="RequestIPGroup"/> entity.
    /// <remarks>
    /// BackingTable: spd_IpGroup
    /// </remarks>
    /// </summary>
    [Serializable]
    public class RequestIPGroup : EntityBase
    {
        /// <summary>
        /// Gets or sets the Request IP Group name.
        /// </summary>
        /// <seealso cref="string"/>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the Request IP Group description.
        /// </summary>
        /// <seealso cref="string"/>
        public String Description { get; set; }

        /// <summary>
        /// Builds and returns a <see cref="string"/> that represents the object.
        /// </summary>
        /// <returns>String that represents the <see cref="RequestIPGroup"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each field is appended after the base description on its own line after "\n".
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nName = {0}", this.Name);
            // A null Description prints as an empty value.
            builder.AppendFormat("\nDescription = {0}", this.Description);
            return builder.ToString();
        }
    }
}
