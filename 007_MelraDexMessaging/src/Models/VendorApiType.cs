/*
 * Kinds of vendor API a lead message targets; the default value 0 matches no member.
 */
namespace MelraDex.Messaging.Models
{
    public enum VendorApiType
    {
        ClickDimensionApi = 1,

        VendorApi = 2
    }
}
