namespace MelraDex.Elastic.Core.Data.Entities
{
    using System;
    using System.Text;

    /// <summary>
    /// Entity class to hold SearchOption information
    /// </summary>
    [Serializable()]
    public class SearchOption : EntityBase
    {
        /// <summary>
        /// Gets or sets SearchGroupId
        /// </summary>
        public int SearchGroupId { get; set; }

        /// <summary>
        /// Gets or sets Name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets SortOrder
        /// </summary>
        public int SortOrder { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // The EntityBase summary comes first, then SearchGroupId, Name and SortOrder, each on
            // its own line.
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nSearchGroupId = {0}", this.SearchGroupId);
            str.AppendFormat("\nName = {0}", this.Name);
            str.AppendFormat("\nSortOrder = {0}", this.SortOrder);

            return str.ToString();
        }
    }
}
