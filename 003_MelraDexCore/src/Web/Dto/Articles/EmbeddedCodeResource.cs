/*
 * Resource subtype carrying one block of embedded code; its constructor fixes the type, and the
 * property is persistable and marked CustomTagsSupported.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class EmbeddedCodeResource : Resource
    {
        internal new struct AttributeNames
        {
            internal const string EmbeddedCode = "EmbeddedCode";
        }

        public EmbeddedCodeResource()
        {
            ResourceType = ResourceType.EmbeddedCode;
        }

        [PersistableProperty]
        [CustomTagsSupported]
        public string EmbeddedCode { get; set; }
    }
}
