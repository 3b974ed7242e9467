/*
 * Carries a search option segment's key, title and navigation URL.
 */
namespace MelraDex.Core.Web.Dto.GuidedBrowser
{
    public class SearchOptionSegmentInformation
    {
        public int OptionSegmentKey { get; set; }

        public string Title { get; set; }

        public string NavigationUrl { get; set; }
    }
}
