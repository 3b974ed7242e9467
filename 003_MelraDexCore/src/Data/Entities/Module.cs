#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a module.
    /// </summary>
    [Serializable]
    public class Module : EntityBase
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the control.
        /// </summary>
        /// <value>The name of the control.</value>
        public string ControlName { get; set; }

        /// <summary>
        /// Base line followed by the name and the control name. IsContainer is not printed.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nName = {0}", Name);
            value.AppendFormat("\nControlName = {0}", ControlName);
            return value.ToString();
        }

        /// <summary>
        /// Shallow copy. All fields are strings or values.
        /// </summary>
        public Module Clone()
        {
            return (Module)MemberwiseClone();
        }

        public bool IsContainer { get; set; }
    }
}
