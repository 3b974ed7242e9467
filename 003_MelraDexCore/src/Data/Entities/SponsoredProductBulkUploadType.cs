/*
 * Two bulk upload modes, 1 and 2, each tagged with an EnumDisplayName label. There is no zero
 * member.
 */
using MelraDex.Core.Web.UI.DisplayAttributes;

namespace MelraDex.Core.Data.Entities
{
    public enum SponsoredProductBulkUploadType
    {
        [EnumDisplayName(DisplayName = "Additive")]
        Additive = 1,
        [EnumDisplayName(DisplayName = "Complete")]
        Complete = 2
    }
}
