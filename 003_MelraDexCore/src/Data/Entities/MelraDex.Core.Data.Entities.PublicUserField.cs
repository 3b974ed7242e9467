namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an Public User Field entity in VP.
    /// </summary>
    [Serializable]
    public class PublicUserField : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the PublicUserId.
        /// </summary>
        public int PublicUserId { get; set; }

        /// <summary>
        /// Gets and sets the FieldId.
        /// </summary>
        public int FieldId { get; set; }

        /// <summary>
        /// Gets and sets the FieldValue.
        /// </summary>
        public string FieldValue { get; set; }

        /// <summary>
        /// Gets and sets the IsFieldOption indicator to know.
        /// if the value saved a field option value.
        /// </summary>
        public bool IsFieldOption { get; set; }

        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Public User Field.</returns>
        public override String ToString()
        {
            // IsFieldOption prints as True or False.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nPublicUserId = {0}", this.PublicUserId);
            builder.AppendFormat("\nFieldId = {0}", this.FieldId);
            builder.AppendFormat("\nFieldValue = {0}", this.FieldValue);
            builder.AppendFormat("\nIsFieldOption = {0}", this.IsFieldOption);
            return builder.ToString();
        }
    }
}
