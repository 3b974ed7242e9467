using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents an option of lead field.
    /// </summary>
    [Serializable]
    public class LeadFieldOption : EntityBase
    {
        /// <summary>
        /// Gets or sets the lead field id.
        /// </summary>
        /// <value>The lead field id.</value>
        public int LeadFieldId { get; set; }

        /// <summary>
        /// Gets or sets the field option id.
        /// </summary>
        /// <value>The field option id.</value>
        public int FieldOptionId { get; set; }

        /// <summary>
        /// The lead field id is printed under the label "Field" and the option id under "Value".
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nField = {0}", LeadFieldId);
            value.AppendFormat("\nValue = {0}", FieldOptionId);
            return value.ToString();
        }
    }
}
