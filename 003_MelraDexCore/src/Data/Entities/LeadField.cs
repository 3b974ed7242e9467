using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Summary description for DALLeadField.
    /// </summary>
    [Serializable]
    public class LeadField : EntityBase
    {
        /// <summary>
        /// Gets or sets the lead id.
        /// </summary>
        /// <value>The lead id.</value>
        public int LeadId { get; set; }

        /// <summary>
        /// Gets or sets the field id.
        /// </summary>
        /// <value>The field id.</value>
        public int FieldId { get; set; }

        /// <summary>
        /// Gets or sets the field value if the field is not a field option otherwise gets or sets the Id of the field option.
        /// </summary>
        /// <value>The field value.</value>
        public string FieldValue { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is field option.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is field option; otherwise, <c>false</c>.
        /// </value>
        public bool IsFieldOption { get; set; }

        /// <summary>
        /// Base line followed by all four field values. FieldValue holds an option id when
        /// IsFieldOption is true.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nLeadId = {0}", LeadId);
            value.AppendFormat("\nFieldId = {0}", FieldId);
            value.AppendFormat("\nFieldValue = {0}", FieldValue);
            value.AppendFormat("\nIsFieldOption = {0}", IsFieldOption);
            return value.ToString();
        }
    }
}
