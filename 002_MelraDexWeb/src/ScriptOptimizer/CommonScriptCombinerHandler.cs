using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;
using MelraDex.Web.UI;

namespace MelraDex.Web.ScriptOptimizer
{
    /// <summary>
    /// Combines specified JS files and renders it as one script
    /// </summary>
    public class CommonScriptCombinerHandler : IHttpHandler
    {
        #region IHttpHandler Members

        /// <summary>
        /// When overridden in a derived class, processes a request.
        /// </summary>
        /// <param name="context"><see cref="T:System.Web.HttpContext"/> object that provides references to the intrinsic server objects (for example, Request, Response, Session, and Server) used to service HTTP requests.</param>
        public void ProcessRequest(HttpContext context)
        {
            HttpResponse response = context.Response;
            response.ContentType = "text/javascript";

            // Get all the files
            var files = GetJavascriptFiles();
            
            // Enable Caching
            // with the following settings, IIS regardless of JS or DLL serving requests, will use HTTP GET to see when the client cached copy was modified, and will respond with either 304 or the new version.
            if (OptimizerConfiguration.Settings.EnableCaching)
            {
                // Each entry must be a full file path, because it serves both as a cache file
                // dependency and as the path opened by StreamReader.
                response.AddFileDependencies(files);
                response.Cache.SetCacheability(HttpCacheability.Public);
                // Cached copies are kept apart by the custom SiteId value and by the r query
                // parameter, so a new r value fetches a fresh copy.
                response.Cache.SetVaryByCustom("SiteId");
                response.Cache.VaryByParams["r"] = true;
                // Expiry is seven days after the request. SetValidUntilExpires stops client
                // cache-control headers from evicting the cached copy early.
                response.Cache.SetExpires(DateTime.Now.AddDays(7));
                response.Cache.SetValidUntilExpires(true);
                // ETag and Last-Modified come from the file dependencies, so editing any listed
                // file changes both.
                response.Cache.SetETagFromFileDependencies();
                response.Cache.SetLastModifiedFromFileDependencies();
                // This keeps Vary: * off the response so the cached copy can still be reused.
                response.Cache.SetOmitVaryStar(true);
            }
            else
            {
                response.Cache.SetCacheability(HttpCacheability.NoCache);
            }

            var output = new StringBuilder();
            var minifier = new JSMinifier();

            // Run each file through the minimizer
            foreach (string file in files)
            {
                // Only combine local files that actually exist
                if (file.EndsWith(".js", StringComparison.OrdinalIgnoreCase))
                {
                    // true detects the encoding from a byte order mark; files without one are read
                    // as UTF-8.
                    using (var sr = new StreamReader(file, true))
                    {
                        string code = sr.ReadToEnd();
                        // Files are appended in list order with no separator between them.
                        output.Append(minifier.GetMinifiedCode(code));
                    }
                }
            }

            response.Write(output);
        }

        /// <summary>
        /// Returns the collection of files to minimize
        /// </summary>
        protected virtual string[] GetJavascriptFiles()
        {
            var service = ServiceFactory.CreateService<MediaService>();
            var commonFileNames = service.GetCommonJavaScriptFileNames();

            //site specific override files are appended onto the tail-end of the common files
            return StringHelper.MergeArrays(service.GetSiteSpecificJavaScriptFileNames(SiteContext.Current.Site.Code), commonFileNames).
                Where(file => !file.StartsWith(".", System.StringComparison.Ordinal)).ToArray();
        }

        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether another request can use the <see cref="T:System.Web.IHttpHandler"/> instance.
        /// </summary>
        /// <returns>
        /// true if the <see cref="T:System.Web.IHttpHandler"/> instance is reusable; otherwise, false.
        /// </returns>
        public bool IsReusable
        {
            // One instance may serve concurrent requests, and the handler keeps no per-request
            // fields.
            get { return true; }
        }        

        #endregion
    }
}
