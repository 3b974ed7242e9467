using System;
using System.Linq;
using System.Web;
using MelraDex.Core.Services;
using MelraDex.Web.UI;

namespace MelraDex.Web.ScriptOptimizer
{
    /// <summary>
    /// Load site specific header javascript
    /// </summary>
    public class SiteSpecificHeaderScriptHandler : CommonScriptCombinerHandler
    {
        /// <summary>
        /// Returns the collection of files to minimize
        /// </summary>
        protected override string[] GetJavascriptFiles()
        {
            // Files depend on the current site's code, so output differs per site. The base
            // handler's cache varies by SiteId.
            return ServiceFactory.CreateService<MediaService>().
                GetSiteSpecificHeaderJavaScriptFileNames(SiteContext.Current.Site.Code).
                Where(file => !file.StartsWith(".", System.StringComparison.Ordinal)).ToArray();
        }
    }
}
