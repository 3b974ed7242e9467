/*
 * Resource subtype for related vendors with one persistable switch for showing the vendor logo,
 * false unless set; the constructor fixes the resource type.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class RelatedVendorResource : Resource
    {
        internal new struct AttributeNames
        {
            internal const string DisplayVendorLogo = "DisplayVendorLogo";
        }

        public RelatedVendorResource()
        {
            ResourceType = ResourceType.RelatedVendor;
        }

        [PersistableProperty]
        public bool DisplayVendorLogo { get; set; }
    }
}
