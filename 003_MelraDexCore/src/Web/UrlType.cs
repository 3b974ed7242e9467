/*
 * Kinds of URL to build; None is the enum's default zero value.
 */
namespace MelraDex.Core.Web
{
    public enum UrlType
    {
        None,
        CurrentSite,
        Full,
        Site
    }
}
