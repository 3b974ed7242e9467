/*
 * Joins the email text of each held EmailInformation item into one comma-separated string, with no
 * space after the comma, in collection order.
 */
using System;
using System.Text;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Collection of EmailInformations
    /// </summary>
    [Serializable]
    public class EmailInformationCollection : EntityCollection<EmailInformation>
    {
        /// <summary>
        /// Gets all emails as formatted string
        /// </summary>
        public string GetEmails()
        {
            var sb = new StringBuilder();
            foreach (EmailInformation ei in Items)
            {
                string s = ei.GetEmailText();
                // Items with null or empty text are skipped so they produce no adjacent commas.
                if (String.IsNullOrEmpty(s))
                {
                    continue;
                }
                // E.g. texts "a", empty, "b" give "a,b"; an empty or all-empty collection gives an
                // empty string.
                if (sb.Length > 0)
                {
                    sb.Append(@",");
                }
                sb.Append(s);
            }
            return sb.ToString();
        }
    }
}
