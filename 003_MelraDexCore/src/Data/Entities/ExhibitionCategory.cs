/*
 * Describes a category within an exhibition, with name, image, description and sort position, and
 * formats them after the base class text in ToString.
 */
using System;
using System.Text;
using System.Globalization;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ExhibitionCategory : EntityBase
    {
        public string Name { get; set; }
        public int ExhibitionId { get; set; }
         public string ImageName { get; set; }
        public string Description { get; set; }
        public int SortOrder { get; set; }
     
        public override string ToString()
        {
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nName = {0}", Name);
            str.AppendFormat("\nExhibitionId = {0}", ExhibitionId);
            str.AppendFormat("\nImageName = {0}", ImageName);
            str.AppendFormat("\nDescription = {0}", Description);
            // Invariant culture keeps the sort number in plain digits with a hyphen minus sign, so
            // -2 prints as -2 whatever the current culture is.
            str.AppendFormat("\nSortOrder = {0}", SortOrder.ToString(CultureInfo.InvariantCulture));
            return str.ToString();
        }
    }
}
