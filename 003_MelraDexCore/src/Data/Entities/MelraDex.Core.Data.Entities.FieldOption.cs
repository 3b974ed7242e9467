namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an FieldOption entity in VP.
    /// </summary>
    [Serializable]
    public class FieldOption : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the FieldId.
        /// </summary>
        public int FieldId { get; set; }

        /// <summary>
        /// Gets and sets the PredefinedOptionId.
        /// </summary>
        public int? PredefinedOptionId { get; set; }

        /// <summary>
        /// Gets and sets the FieldOptionValue.
        /// </summary>
        public string FieldOptionValue { get; set; }

        /// <summary>
        /// Gets and sets the OptionOrder.
        /// </summary>
        public int SortOrder { get; set; }

        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Field Option.</returns>
        public override String ToString()
        {
            // Only FieldId and FieldOptionValue are printed here. PredefinedOptionId and SortOrder
            // do not appear in the output.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nFieldId = {0}", this.FieldId);
            builder.AppendFormat("\nFieldOptionValue = {0}", this.FieldOptionValue);
            return builder.ToString();
        }
    }
}
