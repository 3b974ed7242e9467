namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an CategoryVendor entity in VP.
    /// </summary>
    [Serializable]
    public class CategoryVendor : EntityBase
    {
        #region Public Properties

        /// <summary>
        /// Gets and sets the id of the category
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets and sets the id of the vendor
        /// </summary>
        public int VendorId { get; set; }

        #endregion

        /// <summary>
        /// Clones the instance
        /// </summary>
        /// <returns>A new clone</returns>
        public CategoryVendor Clone()
        {
            // MemberwiseClone copies both ids into a new instance, so changing the clone leaves
            // the original unchanged.
            return (CategoryVendor)this.MemberwiseClone();
        }

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the category vendor.</returns>
        public override String ToString()
        {
            // Only CategoryId and VendorId are added after the base entity text.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nCategoryId = {0}", this.CategoryId);
            builder.AppendFormat("\nVendorId = {0}", this.VendorId);
            return builder.ToString();
        }
    }
}
