namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an Public User Field Option entity in VP.
    /// </summary>
    [Serializable]
    public class PublicUserFieldOption : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the PublicUserFieldId.
        /// </summary>
        public int PublicUserFieldId { get; set; }

        /// <summary>
        /// Gets and sets the FieldOptionId.
        /// </summary>
        public int FieldOptionId { get; set; }

        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Public User Field Option.</returns>
        public override String ToString()
        {
            // Both link ids are printed after the base entity text.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nPublicUserFieldId = {0}", this.PublicUserFieldId);
            builder.AppendFormat("\nFieldOptionId = {0}", this.FieldOptionId);
            return builder.ToString();
        }
    }
}
