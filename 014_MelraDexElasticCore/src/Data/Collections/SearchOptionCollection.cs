namespace MelraDex.Elastic.Core.Data.Collections
{
    using System;
    using System.Text;

    using MelraDex.Elastic.Core.Data.Entities;

    /// <summary>
    /// Collection class to hold SearchOption entities
    /// </summary>
    [Serializable()]
    public class SearchOptionCollection : EntityCollection<SearchOption>
    {
        /// <summary>
        /// Overrides the value of the To String of the object
        /// </summary>
        /// <returns>Table Name and paramneters as string value</returns>
        public override string ToString()
        {
            // Starts with the type name, since the base ToString is not overridden, then one
            // labelled block per option.
            StringBuilder str = new StringBuilder(base.ToString());
            foreach (SearchOption item in this)
            {
                str.AppendFormat("\nSearchOption = {0}", item.ToString());
            }

            return str.ToString();
        }
    }
}
