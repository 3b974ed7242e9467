using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents the SubsystemOperation object
    /// </summary>
    [Serializable]
    public class SubsystemOperation : EntityBase
    {
        /// <summary>
        /// Gets or sets the Administration Subsystem Id
        /// </summary>
        public AdminSubsystem Subsystem { get; set; }

        /// <summary>
        /// Gets or sets the Administration Operation Id
        /// </summary>
        public AdminOperation Operation { get; set; }


        /// <summary>
        /// Builds and returns a string that represents the <see cref="SubsystemOperation"/> object
        /// </summary>
        /// <returns>String that represents the <see cref="SubsystemOperation"/> object</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // The enum values are printed by name rather than by number, although the labels say
            // Id.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nSubsystemId = {0}", this.Subsystem.ToString());
            builder.AppendFormat("\nOperationId = {0}", this.Operation.ToString());

            return builder.ToString();
        }

    }
}
