namespace MelraDex.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Represents an Fixed URL entity in VP.
    /// </summary>
    [Serializable]
    public class LegacyFixedUrl : EntityBase
    {
        #region Properties

        /// <summary>
        /// Gets and sets the FixedUrlId.
        /// </summary>
        public int FixedUrlId { get; set; }

        /// <summary>
        /// Gets and sets the LegacyUrl.
        /// </summary>
        public string LegacyUrl { get; set; }

        /// <summary>
        /// Gets and sets the QueryString.
        /// </summary>
        public string QueryString { get; set; }

        #endregion

        /// <summary>
        /// Returns the object values as a string.
        /// </summary>
        /// <returns>The string value of the Legacy Fixed Url Option.</returns>
        public override String ToString()
        {
            // All three own properties are printed after the base entity text.
            StringBuilder builder = new StringBuilder(base.ToString());
            builder.AppendFormat("\nFixedUrlId = {0}", this.FixedUrlId);
            builder.AppendFormat("\nLegacyUrl = {0}", this.LegacyUrl);
            builder.AppendFormat("\nQueryString = {0}", this.QueryString);
            return builder.ToString();
        }

        /// <summary>
        /// Clones the instance
        /// </summary>
        /// <returns>A new clone</returns>
        public LegacyFixedUrl Clone()
        {
            // MemberwiseClone copies FixedUrlId and both strings by value and reference. Strings
            // are immutable, so changing the clone's properties never affects the original.
            return (LegacyFixedUrl)this.MemberwiseClone();
        }
    }
}
