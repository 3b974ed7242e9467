/*
 * Serializable list of SearchOption entities whose ToString dumps every option, giving a
 * multi-line text for logging or inspection.
 */
using System;
using System.Text;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class SearchOptionCollection : EntityCollection<SearchOption>
    {
        /// <summary>
        /// Output is the base text, which is the type name unless overridden, then one
        /// newline-prefixed line per option in list order; an empty list yields only the base text.
        /// </summary>
        public override string ToString()
        {
            StringBuilder s = new StringBuilder(base.ToString());

            foreach (SearchOption searchOption in this)
            {
                s.AppendFormat("\nSearchOption = {0}", searchOption.ToString());
            }

            return s.ToString();
        }
    }
}
