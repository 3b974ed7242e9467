using System.Collections.Generic;
using System.Text;
using System.Web;
using System;
using System.IO;
namespace MelraDex.Web.ScriptOptimizer
{
    /// <summary>
    /// Serves minified scripts chosen by the key query value, e.g. ?key=menu.gallery combines the
    /// configured paths for menu and gallery, in that order.
    /// </summary>
    public class ControlScriptCombinerHandler : IHttpHandler
    {
        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            HttpResponse response = context.Response;
            response.ContentType = "text/javascript";
            
            // Get all the files
            string[] scripts = GetControlScripts(context);

            // Enable Caching
            if (OptimizerConfiguration.Settings.EnableCaching)
            {
                // An empty key yields no files, so the response body is empty and has no file
                // dependencies.
                response.AddFileDependencies(scripts);
                response.Cache.SetCacheability(HttpCacheability.Public);
                // Cached copies are kept apart per key and per r value.
                response.Cache.VaryByParams["key"] = true;
                response.Cache.VaryByParams["r"] = true;
                response.Cache.SetExpires(DateTime.Now.AddDays(7));
                response.Cache.SetValidUntilExpires(true);
                response.Cache.SetETagFromFileDependencies();
                response.Cache.SetLastModifiedFromFileDependencies();
                response.Cache.SetOmitVaryStar(true);
            }
            else
            {
                response.Cache.SetCacheability(HttpCacheability.NoCache);
            }

            // Combine the scripts together in a string
            var output = new StringBuilder();
            var minifier = new JSMinifier();
            foreach (string script in scripts)
            {
                // Only combine local files that actually exist
                string file = script;
                if (file.EndsWith(".js", StringComparison.OrdinalIgnoreCase))
                {
                    using (var sr = new StreamReader(file, true))
                    {
                        string code = sr.ReadToEnd();
                        output.Append(minifier.GetMinifiedCode(code));
                    }
                }
            }

            // Render
            response.Write(output);
        }

        /// <summary>
        /// Returns the array of js file names from the Control Script Settings by the key value defined in the QueryString
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        protected string[] GetControlScripts(HttpContext context)
        {

            // Get the "key" value from the QueryString
            string scriptKeyValue = context.Request.QueryString["key"];

            var modulescripts = new List<string>();
            // A missing or empty key returns an empty array.
            if (!string.IsNullOrEmpty(scriptKeyValue))
            {

                ControlScriptElementCollection _ModuleScriptElementsCollection =  OptimizerConfiguration.Settings.ControlScripts;
                // Keys are split on dots. Unknown keys are skipped, and a repeated key adds the
                // same file twice.
                foreach (string key in scriptKeyValue.Split(".".ToCharArray()))
                {
                    // Add the script path from the configuration, by key
                    ControlScriptElement _ModuleScriptElement = _ModuleScriptElementsCollection[key];
                    if (_ModuleScriptElement != null)
                    {
                        // MapPath turns the configured virtual path into the physical path that
                        // the dependency and StreamReader both need.
                        modulescripts.Add(context.Server.MapPath(_ModuleScriptElement.Path));
                    }
                }

            }

            return modulescripts.ToArray();
        }

    }
}
