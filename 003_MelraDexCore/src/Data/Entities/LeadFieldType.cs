using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a lead field.
    /// </summary>
    [Serializable]
    public class LeadFieldType : EntityBase
    {
        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>The type of the content.</value>
        public ContentType ContentType { get; set; }

        /// <summary>
        /// Gets or sets the content id.
        /// </summary>
        /// <value>The content id.</value>
        public int ContentId { get; set; }

        /// <summary>
        /// Gets or sets the question.
        /// </summary>
        /// <value>The question.</value>
        public string Question { get; set; }

        /// <summary>
        /// Gets or sets the type of the input.
        /// </summary>
        /// <value>The type of the input.</value>
        public LeadFieldInputType InputType { get; set; }

        /// <summary>
        /// Gets or sets the validation expression.
        /// </summary>
        /// <value>The validation expression.</value>
        public string ValidationExpression { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is required.
        /// </summary>
        /// <value><c>true</c> if this instance is required; otherwise, <c>false</c>.</value>
        public bool IsRequired { get; set; }

        /// <summary>
        /// Not printed by ToString.
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// IsRequired and SortOrder are left out of the log.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nContentType = {0}", ContentType);
            value.AppendFormat("\nContentId = {0}", ContentId);
            value.AppendFormat("\nQuestion = {0}", Question);
            value.AppendFormat("\nInputType = {0}", InputType);
            value.AppendFormat("\nValidationExpression = {0}", ValidationExpression);
            return value.ToString();
        }
    }
}
