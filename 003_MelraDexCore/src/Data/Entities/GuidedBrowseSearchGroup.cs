/*
 * Places a search group inside a guided browse with its own name, description, prefix, suffix and
 * sort order, together with browse type, navigation level and list type settings, and prints a
 * selection of these in ToString.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class GuidedBrowseSearchGroup : EntityBase
    {
        public int GuidedBrowseId { get; set; }
        public int SearchGroupId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public int SortOrder { get; set; }
        public bool IncludeAllOptions { get; set; }

        public GuidedBrowseType GuidedBrowseType { get; set; }
        public NavigationLevel NavigationLevel { get; set; }
        public ListType  ListType { get; set; }

        public override string ToString()
        {
            // Each value follows a line feed after the base class text and is formatted with the
            // current culture.
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nSearchGroupId = {0}", SearchGroupId);
            str.AppendFormat("\nSortOrder = {0}", SortOrder);
            str.AppendFormat("\nIncludeAllOptions = {0}", IncludeAllOptions);

            str.AppendFormat("\nNavigationLevel = {0}", NavigationLevel);
            str.AppendFormat("\nListType = {0}", ListType);
            return str.ToString();
        }
    }
}
