namespace MelraDex.Elastic.Core.Data.DisplayEntities
{
    using System;

    /// <summary>
    /// Attribute class to store display name for Enum items
    /// </summary>
    public class EnumDisplayNameAttribute : Attribute
    {
        /// <summary>
        /// Gets or sets Display Name
        /// </summary>
        public string DisplayName { get; set; }
    }
}
