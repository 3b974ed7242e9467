using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// This is a class that describes a content to content setting
    /// It inherits from the base class <see cref="BaseRapidDto"/>
    /// </summary>
    public class ContentToContentSetting : BaseRapidDto
    {
        /// <summary>
        /// Gets or sets the ID for the content to content setting.
        /// </summary>
        public int ContentToContentSettingId { get; set; }

        /// <summary>
        /// Gets or sets the ID for the content to content.
        /// </summary>
        public int ContentToContentId { get; set; }

        /// <summary>
        /// Gets or sets the name of the setting.
        /// </summary>
        public string SettingName { get; set; }

        /// <summary>
        /// Gets or sets the value of the setting.
        /// </summary>
        public string SettingValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the setting is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the date and time when the setting was created.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the date and time when the setting was last modified.
        /// </summary>
        public DateTime? Modified { get; set; }
    }
}
