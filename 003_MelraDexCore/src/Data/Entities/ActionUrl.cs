/*
 * Stores a URL tied to an action and to one typed content item, with a new-window flag and four
 * long values. Its text form adds only some of these to the base entity's text.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class ActionUrl : EntityBase
    {
        public string Url { get; set; }
        public int ActionId { get; set; }
        public int ContentTypeId { get; set; }
        public int ContentId { get; set; }
        public bool NewWindow { get; set; }
        /// <summary>
        /// Flag1 to Flag4 are plain long values that ToString never prints.
        /// </summary>
        public long Flag1 { get; set; }
        public long Flag2 { get; set; }
        public long Flag3 { get; set; }
        public long Flag4 { get; set; }

        public override string ToString()
        {
            // After the base text come ActionId, then Url under the label ActionUrl, then
            // ContentTypeId and ContentId; NewWindow and the flags are left out.
            StringBuilder textString = new StringBuilder(base.ToString());

            textString.AppendFormat("\nActionId = {0}", ActionId);
            textString.AppendFormat("\nActionUrl = {0}", Url);
            textString.AppendFormat("\nContentTypeId = {0}", ContentTypeId);
            textString.AppendFormat("\nContentId = {0}", ContentId);
            return textString.ToString();
        }

    }
}
