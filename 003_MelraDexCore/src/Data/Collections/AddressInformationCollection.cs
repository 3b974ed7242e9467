/*
 * Joins the full addresses of the held AddressInformation items into one string separated by "; ",
 * in collection order.
 */
using System;
using System.Text;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Collection of AddressInformations
    /// </summary>
    [Serializable]
    public class AddressInformationCollection : EntityCollection<AddressInformation>
    {
        /// <summary>
        /// Gets all addresses as formatted string
        /// </summary>
        public string GetAddressesAsString()
        {
            var sb = new StringBuilder();
            foreach (AddressInformation ai in Items)
            {
                string s = ai.GetFullAddress();
                // Items whose address text is null or empty are dropped, so they leave no empty
                // entry or doubled separator.
                if (String.IsNullOrEmpty(s))
                {
                    continue;
                }
                // The separator goes before every written address but the first; e.g. addresses A,
                // empty, B give "A; B", and an empty collection gives "".
                if (sb.Length > 0)
                {
                    sb.Append(@"; ");
                }
                sb.Append(s);                
            }
            return sb.ToString();
        }
    }
}
