/*
 * Joins the phone number of each held PhoneInformation item into one string separated by ", ", in
 * collection order.
 */
using System;
using System.Text;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Collection of PhoneInformations
    /// </summary>
    [Serializable]
    public class PhoneInformationCollection : EntityCollection<PhoneInformation>
    {
        /// <summary>
        /// Gets all phone numbers as formatted string
        /// </summary>
        public string GetPhoneNumbers()
        {
            var sb = new StringBuilder();
            foreach (PhoneInformation pi in Items)
            {
                string s = pi.GetPhoneNumber();
                // Items without a number, null or empty, are skipped so they leave no empty slot
                // between separators.
                if (String.IsNullOrEmpty(s))
                {
                    continue;
                }
                // E.g. numbers "1", empty, "2" give "1, 2"; an empty collection gives an empty
                // string.
                if (sb.Length > 0)
                {
                    sb.Append(@", ");
                }
                sb.Append(s);
            }
            return sb.ToString();
        }
    }
}
