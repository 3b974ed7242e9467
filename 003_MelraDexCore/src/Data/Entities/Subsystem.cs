using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents an Adminsitration Subsystem object
    /// </summary>
    [Serializable]
    public class Subsystem : EntityBase
    {
        /// <summary>
        /// Gets or sets the subsystem name.
        /// </summary>
        /// <seealso cref="string"/>
        public String Name { get; set; }

        /// <summary>
        /// Builds and returns a <see cref="string"/> that represents the <see cref="Subsystem"/> object
        /// </summary>
        /// <returns>String that represents the <see cref="Subsystem"/> object</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {

            // Only Name is appended after the base description.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nName = {0}", this.Name);

            return builder.ToString();
        }

    }
}
