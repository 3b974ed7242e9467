using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="UserApplicationMessage"/> class entity.
    /// <remarks>
    /// BackingTable: op_UserToApplicationMessage
    /// </remarks>
    /// </summary>
    [Serializable]
    public class UserApplicationMessage : EntityBase
    {
        /// <summary>
        /// Gets or sets the value representing the unique user identifier associated with this UserApplicationMessage.
        /// </summary>
        /// <seealso cref="int"/>
        public int UserId { get; set; }

        /// <summary>
        /// Gets or sets the value representing the message identifier associated with this UserApplicationMessage.
        /// </summary>
        /// <seealso cref="int"/>
        public int MessageId { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show the message to the user or not.
        /// </summary>
        /// <seealso cref="int"/>
        public Boolean Show { get; set; }
    }
}
