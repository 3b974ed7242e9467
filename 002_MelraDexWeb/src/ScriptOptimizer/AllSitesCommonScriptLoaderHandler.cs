using System;
using System.Linq;
using System.Web;
using MelraDex.Core.Services;

namespace MelraDex.Web.ScriptOptimizer
{
    /// <summary>
    /// Returns the common header javascript files of all sites.
    /// </summary>
    public class AllSitesCommonScriptLoaderHandler : CommonScriptCombinerHandler
    {
        /// <summary>
        /// Returns the collection of files to minimize
        /// </summary>
        protected override string[] GetJavascriptFiles()
        {
            // Names starting with a dot are dropped here. Names not ending in .js are skipped
            // later in ProcessRequest.
            return ServiceFactory.CreateService<MediaService>().
                GetAllSitesCommonHeaderJavaScriptFileNames().
                Where(file => !file.StartsWith(".", System.StringComparison.Ordinal)).ToArray();
        }
    }
}
