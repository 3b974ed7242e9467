/*
 * Plain settable container flags; title lookup needs both provider flags true.
 */
namespace MelraDex.Web.UI
{
    public class ContainerSettings
    {
        public bool IsWebnalyticsEnabled { set; get; }
        public bool IsTitleProviderContainer { set; get; }
        public bool IsProviderContainer { set; get; }
    }
}
