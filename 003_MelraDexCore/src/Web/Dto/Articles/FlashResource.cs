/*
 * Resource subtype for an embedded Flash file: its URL, width, height and flash variables, all
 * held as persistable strings.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class FlashResource : Resource
    {
        internal new struct AttributeNames
        {
            internal const string Url = "Url";

            internal const string Width = "Width";

            internal const string Height = "Height";

            internal const string FlashVars = "FlashVars";
        }

        public FlashResource()
        {
            // The type value used here is FlashFile.
            ResourceType = ResourceType.FlashFile;
        }

        [PersistableProperty]
        public string Url { get; set; }

        [PersistableProperty]
        public string Width { get; set; }

        [PersistableProperty]
        public string Height { get; set; }

        /// <summary>
        /// Only FlashVars is marked CustomTagsSupported; Width and Height are strings, so nothing
        /// here checks that they hold numbers.
        /// </summary>
        [PersistableProperty]
        [CustomTagsSupported]
        public string FlashVars { get; set; }
    }
}
