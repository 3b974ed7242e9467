using System.Text;
using System.Collections;
using System.Globalization;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Builds keys as a run of "subkey=value&amp;" segments, and every segment keeps its trailing
    /// ampersand.
    /// </summary>
    public abstract class BaseParameterKey
    {
        /// <summary>
        /// Values are appended without escaping, so a value containing "=" or "&amp;" makes the key
        /// ambiguous.
        /// </summary>
        protected void AppendSubkey(StringBuilder key, string subkey, string value)
        {
            key.Append(subkey);
            key.Append("=");
            key.Append(value);
            key.Append("&");
        }

        protected void AppendSubkey(StringBuilder key, string subkey, int value)
        {
            // The invariant culture keeps keys the same whatever the thread culture is.
            AppendSubkey(key, subkey, value.ToString(CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// Add to component list.
        /// </summary>
        /// <param name="list">List to populate.</param>
        /// <param name="subkey">Subkey to insert into the list.</param>
        /// <param name="value">Value to format and insert into the list.</param>
        protected void AddToComponentList(ArrayList list, string subkey, string value)
        {
            // Each component carries its own trailing "&", so components joined directly form a
            // valid key.
            StringBuilder sb = new StringBuilder();
            AppendSubkey(sb, subkey, value);
            list.Add(sb.ToString());
        }

        protected void AddToComponentList(ArrayList list, string subkey, int value)
        {
            AddToComponentList(list, subkey, value.ToString(CultureInfo.InvariantCulture));
        }
    }
}
