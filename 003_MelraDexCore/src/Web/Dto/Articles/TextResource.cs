/*
 * Holds a text resource whose Text may contain custom tags. Like Section, it carries its own child
 * Resources list and a DisabledResourceTypes list.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class TextResource : Resource
    {
        internal struct AttributeNames
        {
            internal const string Text = "Text";
        }

        /// <summary>
        /// Both lists start empty rather than null, but the setters accept any list, null included.
        /// </summary>
        private List<Resource> _resources = new List<Resource>();
        private List<int> _disabledResourceTypes = new List<int>();

        public TextResource()
        {
            ResourceType = ResourceType.Text;
        }

        /// <summary>
        /// Text is the only value here marked PersistableProperty. The two lists carry no such
        /// marker.
        /// </summary>
        [PersistableProperty]
        [CustomTagsSupported]
        public string Text { get; set; }

        public List<Resource> Resources
        {
            get { return _resources; }
            set { _resources = value; }
        }

        public List<int> DisabledResourceTypes
        {
            get { return _disabledResourceTypes; }
            set { _disabledResourceTypes = value; }
        }
    }
}
