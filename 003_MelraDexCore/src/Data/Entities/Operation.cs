using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="Operation"/> entity.
    /// </summary>
    [Serializable]
    public class Operation : EntityBase
    {
        /// <summary>
        /// Gets or sets the name of the Operation.
        /// </summary>
        /// <seealso cref="string"/>
        public String Name { get; set; }

        /// <summary>
        /// Builds and returns a string that represents the <see cref="Operation"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="Operation"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // The text begins with the base description, then adds each field on its own line
            // after "\n".
            StringBuilder builder = new StringBuilder(base.ToString());
            // A null Name is written as an empty value with no error.
            builder.AppendFormat("\nName = {0}", this.Name);
            return builder.ToString();
        }
    }
}
