namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an UploadedProductCategory entity in VP.
    /// </summary>
    [Serializable]
    public class UploadedProductCategory : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the CategoryId.
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets and sets the UploadedProductId.
        /// </summary>
        public int UploadedProductId { get; set; }

        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Uploaded Product Category.</returns>
        public override String ToString()
        {
            // Both ids are printed after the base entity text.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nCategoryId = {0}", this.CategoryId);
            builder.AppendFormat("\nUploadedProductId = {0}", this.UploadedProductId);
            return builder.ToString();
        }
    }
}
