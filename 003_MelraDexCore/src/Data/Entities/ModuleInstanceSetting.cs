#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a setting of a module instance.
    /// </summary>
    [Serializable]
    public class ModuleInstanceSetting : EntityBase
    {
        /// <summary>
        /// Gets or sets the module instance id.
        /// </summary>
        /// <value>The module instance id.</value>
        public int ModuleInstanceId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value { get; set; }

        /// <summary>
        /// Base line followed by the owning instance id, the setting name and its value.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nModuleInstanceId = {0}", ModuleInstanceId);
            value.AppendFormat("\nName = {0}", Name);
            value.AppendFormat("\nValue = {0}", Value);
            return value.ToString();
        }

        /// <summary>
        /// Shallow copy. All fields are values or strings.
        /// </summary>
        public ModuleInstanceSetting Clone()
        {
            return (ModuleInstanceSetting)MemberwiseClone();
        }
    }
}
