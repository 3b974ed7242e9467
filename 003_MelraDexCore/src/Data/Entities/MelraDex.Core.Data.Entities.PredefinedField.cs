namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an PredefinedField entity in VP.
    /// </summary>
    [Serializable]
    public class PredefinedField : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the FieldType.
        /// </summary>
        public FieldType FieldType { get; set; }

        /// <summary>
        /// Gets and sets the FieldText.
        /// </summary>
        public string FieldText { get; set; }

        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Predefined Field.</returns>
        public override String ToString()
        {
            // The label reads FieldTypeId, but the value printed is the FieldType enum's name, for
            // example a member name rather than its number.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nFieldTypeId = {0}", this.FieldType);
            builder.AppendFormat("\nFieldText = {0}", this.FieldText);
            return builder.ToString();
        }
    }
}
