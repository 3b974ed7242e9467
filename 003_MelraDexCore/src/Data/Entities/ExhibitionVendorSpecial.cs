/*
 * Holds a special entry for an exhibition vendor, with title, description and image name, and
 * formats these after the base class text in ToString.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class ExhibitionVendorSpecial : EntityBase
    {
        public int ExhibitionVendorId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ImageName { get; set; }
  
        public override string ToString()
        {
            // Null strings print as nothing after their equals sign, since composite formatting
            // renders a null argument as empty.
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nExhibitionVendorId = {0}", ExhibitionVendorId);
            str.AppendFormat("\nTitle = {0}", Title);
            str.AppendFormat("\nDescription = {0}", Description);
            str.AppendFormat("\nImageName = {0}", ImageName);
            return str.ToString();
        }
    }
}
