using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="RoleToSubsystemOperation"/> entity.
    /// </summary>
    [Serializable]
    public class RoleToSubsystemOperation : EntityBase
    {
        /// <summary>
        /// Gets or sets the unique identifier for a Role.
        /// </summary>
        /// <seealso cref="int"/>
        public int RoleId { get; set; }

        /// <summary>
        /// Gets or sets the unique identifier for the subsystem operation.
        /// </summary>
        /// <seealso cref="int"/>
        public int SubsystemOperationId { get; set; }


        /// <summary>
        /// Builds and returns a string to represent the <see cref="RoleToSubsystemOperation"/> object.
        /// </summary>
        /// <returns>String that represents the <see cref="RoleToSubsystemOperation"/> object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each id is appended after the base description on its own line.
            StringBuilder builder = new StringBuilder(base.ToString());
            // A row grants one role one subsystem operation, so a role's full permissions are the
            // set of these rows.
            builder.AppendFormat("\nRoleId = {0}", this.RoleId);
            builder.AppendFormat("\nSubsystemOperationId = {0}", this.SubsystemOperationId);
            return builder.ToString();
        }
    }
}
