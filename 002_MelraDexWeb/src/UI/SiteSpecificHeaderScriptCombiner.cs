/*
 * Writes header script tags: first the common JavaScript files, then the header files of the
 * current site. When optimization is on, a single tag to SiteSpecificHeaderScript.ashx under a
 * cache-key segment replaces both lists. Otherwise the media service supplies the common folder
 * and names, then the site-specific header folder and names for the site code of
 * SiteContext.Current. Each name is reduced to its file name, joined to its folder and resolved.
 * The common list is the same one CommonScriptCombiner writes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Web.ScriptOptimizer;

namespace MelraDex.Web.UI
{
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:SiteSpecificHeaderScriptCombiner runat=\"server\"> </{0}:SiteSpecificHeaderScriptCombiner>")]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class SiteSpecificHeaderScriptCombiner : WebControl
    {
        protected override void Render(HtmlTextWriter writer)
        {
            if (OptimizerConfiguration.Settings.EnableJSOptimization)
            {
                // With key k1 and the application at /portal, the src becomes
                // /portal/rand-k1/SiteSpecificHeaderScript.ashx.
                WriteScriptTag(writer, ResolveUrl("~/rand-" + SiteContext.Current.CacheRandomKey + "/SiteSpecificHeaderScript.ashx"));
            }
            else
            {
                MediaService mediaService = ServiceFactory.CreateService<MediaService>();
                string allSitesCommonJSMediaFolderPath = mediaService.GetAppRelativePublicSiteCommonJavaScriptMediaFolderPath();
                string siteSpecificHeaderJSMediaFolderPath;

                // Common files are written first, so in document order they run before the site's
                // header scripts.
                foreach (string filename in mediaService.GetCommonJavaScriptFileNames())
                {
                    this.WriteScriptTag(writer, allSitesCommonJSMediaFolderPath, filename);
                }

                // Folder and file names are both looked up with the same site code, so a site with
                // no header files writes only the common tags.
                siteSpecificHeaderJSMediaFolderPath = mediaService.GetAppRelativePublicSiteSpecificHeaderJavaScriptMediaFolderPath(SiteContext.Current.Site.Code);
                foreach (string filename in mediaService.GetSiteSpecificHeaderJavaScriptFileNames(SiteContext.Current.Site.Code))
                {
                    this.WriteScriptTag(writer, siteSpecificHeaderJSMediaFolderPath, filename);
                }
            }

        }

        /// <summary>
        /// Keeps only the last path segment of each name, so C:\h\x\init.js under folder ~/h
        /// becomes ~/h/init.js before resolution.
        /// </summary>
        private void WriteScriptTag(HtmlTextWriter htmlWriter, string virtualPath, string physicalPath)
        {
            WriteScriptTag(htmlWriter, ResolveUrl(virtualPath + "/" + Path.GetFileName(physicalPath)));
        }

        /// <summary>
        /// Both attributes must be queued before RenderBeginTag so that they land on this script
        /// element.
        /// </summary>
        private static void WriteScriptTag(HtmlTextWriter writer, string src)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text/javascript");
            writer.AddAttribute(HtmlTextWriterAttribute.Src, src);
            writer.RenderBeginTag(HtmlTextWriterTag.Script);
            writer.RenderEndTag();
        }
    }
}
