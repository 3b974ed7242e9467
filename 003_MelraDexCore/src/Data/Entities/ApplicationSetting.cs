using System;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents an application specific setting.
    /// <remarks>
    /// Backing Table: cr_AppSetting
    /// </remarks>
    /// </summary>
    [Serializable]
    public class ApplicationSetting : EntityBase
    {
        /// <summary>
        /// Gets or sets the Name of the AppSetting. This is the name of the setting.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the Value of the AppSetting.
        /// </summary>
        public string Value { get; set; }
    }
}
