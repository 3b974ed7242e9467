/*
 * Holds one key and value pair of strings for a fixed URL on a site, and prints the URL id, key
 * and value in ToString.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class FixedUrlSetting : EntityBase
    {

        public int FixedUrlId { get; set; }
        public string FixedUrlSettingKey { get; set; }
        public string FixedUrlSettingValue { get; set; }
        public int SiteId { get; set; }

        public override string ToString()
        {
            // Each entry follows a line feed after the base class text.
            StringBuilder str = new StringBuilder(base.ToString());
            str.AppendFormat("\nFixedUrlId = {0}", FixedUrlId);
            str.AppendFormat("\nFixedUrlSettingKey ={0}", FixedUrlSettingKey);
            str.AppendFormat("\nFixedUrlSettingValue = {0}", FixedUrlSettingValue);
            return str.ToString();
        }
    }
}
