/*
 * Converts a list of integer type codes to and from a single '|'-separated string, so the list can
 * be stored as one text value and read back.
 */
using System.Collections.Generic;
using System.Globalization;

namespace MelraDex.Core.Helpers
{
    public static class ArticleSectionSettingHelper
    {
        private const char Seperater = '|';

        /// <summary>
        /// Gets the disabled resource string.
        /// </summary>
        /// <param name="disabledResourceTypes">The disable resource types.</param>
        public static string GetDisabledResourceString(List<int> disabledResourceTypes)
        {
            var result = string.Empty;
            foreach (int item in disabledResourceTypes)
            {
                // The separator goes before every item except the first, and an integer never
                // formats to an empty string. Example: [3, 7, 12] gives "3|7|12", and an empty
                // list gives an empty string.
                if (!string.IsNullOrEmpty(result))
                {
                    result += Seperater;
                }
                result += item.ToString(CultureInfo.InvariantCulture);
            }

            return result;
        }

        /// <summary>
        /// Gets the disabled resource list.
        /// </summary>
        /// <param name="disabledResources">The disabled resources.</param>
        public static List<int> GetDisabledResourceList(string disabledResources)
        {
            var list = new List<int>();

            if (!string.IsNullOrEmpty(disabledResources))
            {
                var disabledResourceArray = disabledResources.Split(Seperater);
                foreach (var item in disabledResourceArray)
                {
                    int disabledType = 0;
                    // Entries that don't parse as integers are skipped without error, so "3|x|7"
                    // yields [3, 7]; null or empty input yields an empty list.
                    if (int.TryParse(item, out disabledType))
                    {
                        list.Add(disabledType);
                    }
                }
            }

            return list;
        }
    }
}
