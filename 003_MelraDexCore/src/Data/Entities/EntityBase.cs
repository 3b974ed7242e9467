#region using

using System;
using System.Globalization;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Base class of the persisted entities.
    /// </summary>
    [Serializable]
    public abstract class EntityBase
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the created.
        /// </summary>
        /// <value>The created.</value>
        public DateTime Created
        {
            // Readable by anyone, but only code in this assembly can set it.
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets the modified.
        /// </summary>
        /// <value>The modified.</value>
        public DateTime Modified
        {
            // Like Created, only code inside this assembly can assign it.
            get;
            internal set;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="EntityBase"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled { get; set; }

        /// <summary>
        /// Formats with the invariant culture, so the Created and Modified dates read the same
        /// whatever the server locale. Every override that seeds its builder with base.ToString()
        /// starts with this line.
        /// </summary>
        public override string ToString()
        {
            return String.Format(CultureInfo.InvariantCulture,
                                 "Id = {0}, Created = {1}, Modified = {2}, Enabled = {3}", Id, Created, Modified,
                                 Enabled);
        }
    }
}
