/*
 * Link entity placing an exhibition vendor in an exhibition category at a sort position, with a
 * ToString that adds the two ids after the base class text.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ExhibitionCategoryToExhibitionVendor : EntityBase
    {     
        public int ExhibitionCategoryId { get; set; }
        public int ExhibitionVendorId{ get; set; }
        public int SortOrder { get; set; }
    

   
        public override string ToString()
        {
            // Each id follows a line feed.
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nExhibitionCategoryId = {0}", ExhibitionCategoryId);
            str.AppendFormat("\nExhibitonVendorId = {0}", ExhibitionVendorId);
            return str.ToString();
        }
    }
}
