/*
 * Resource subtype with no properties of its own; only its constructor sets the resource type.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class ExhibitionVendorSpecialResource : Resource
    {
        public ExhibitionVendorSpecialResource()
        {
            ResourceType = ResourceType.ExhibitionVendorSpecial;
        }
    }
}
