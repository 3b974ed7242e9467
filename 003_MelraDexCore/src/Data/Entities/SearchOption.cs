using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Defines the <see cref="SearchOption"/> entity.
    /// <remarks>
    /// Backing Table: src_SearchOption
    /// </remarks>
    /// </summary>
    [Serializable]
    public class SearchOption: EntityBase
    {
        /// <summary>
        /// Gets or sets the unique idenitifier associated with the search group
        /// the option is a part of.
        /// </summary>
        /// <seealso cref="string"/>
        public int SearchGroupId { get; set; }

        /// <summary>
        /// Gets or sets the Name associated with this option.
        /// </summary>
        /// <seealso cref="string"/>
        public String Name { get; set; }

        /// <summary>
        /// Gets or sets the sort order associated with this option.
        /// </summary>
        /// <seealso cref="int"/>
        public int SortOrder { get; set; }

        /// <summary>
        /// Builds and returns a string to represent this object.
        /// </summary>
        /// <returns>String that represents this object.</returns>
        /// <seealso cref="string"/>
        public override string ToString()
        {
            // Each field is appended after the base description on its own line.
            StringBuilder builder = new StringBuilder(base.ToString());
            // SearchGroupId links the option to its group, and SortOrder sets its order within
            // that group.
            builder.AppendFormat("\nSearchGroupId = {0}",this.SearchGroupId);
            builder.AppendFormat("\nName = {0}",this.Name);
            // The sort order is printed as a raw integer.
            builder.AppendFormat("\nSortOrder = {0}",this.SortOrder);
            return builder.ToString();
        }
    }
}
