/*
 * Resolves per-site media folders under ~/Media/{siteId}, falling back to ~/Media/Default when the
 * site folder is missing. It also resolves the shared ~/Media/Common folder. For both it lists the
 * .js and .css files they hold as app-relative URLs that keep the ~ prefix. Every method reads
 * HttpContext.Current to map virtual paths to disk, so these calls need an active ASP.NET request.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Web;

namespace MelraDex.Core.Helpers
{
    public static class MediaHelper
    {
        public const string JavaScriptFolder = "Js";
        public const string StylesFolder = "Styles";
        public const string DocumentFolder = "Document";
        public const string CommonMediaFolder = "Common";

        /// <summary>
        /// Maps the same virtual path the fallback logic picks, so the physical and virtual results
        /// always point at the same folder.
        /// </summary>
        public static string GetMediaFolderPath(string subfolder, int siteId)
        {
            return HttpContext.Current.Server.MapPath(GetMediaFolderVirtualPath(subfolder, siteId));
        }

        /// <summary>
        /// Gets site media folder (includes 'Js' and 'Styles' sub folders, if site media is not found will
        /// return default site media folder path that includes default site media with 'Js' and 'Styles'
        /// sub folder.
        /// </summary>
        /// <param name="subfolder"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public static string GetMediaFolderVirtualPath(string subfolder, int siteId)
        {
            var virtualPath = "";
            // Only the site's root folder is tested, not the subfolder. For example, if ~/Media/5
            // exists but has no Js folder, the result is still ~/Media/5/Js and no fallback to
            // Default happens.
            if (Directory.Exists(HttpContext.Current.Server.MapPath("~/Media/" + siteId)))
            {
                virtualPath = "~/Media/" + siteId + "/" + subfolder;
            }
            else
            {
                virtualPath = "~/Media/Default/" + subfolder;
            }
            return virtualPath;
        }

        /// <summary>
        /// Returns an empty collection when the resolved Js folder does not exist. URLs are built
        /// from the virtual path plus the bare file name, so ~/Media/5/Js/app.js is returned rather
        /// than a disk path.
        /// </summary>
        public static StringCollection GetSiteJavaScriptUrls(int siteId)
        {
            var jsVirtualPath = GetMediaFolderVirtualPath(JavaScriptFolder, siteId);
            var jsFolder = GetMediaFolderPath(JavaScriptFolder, siteId);
            var urls = new StringCollection();
            if (Directory.Exists(jsFolder))
            {
                // Directory.GetFiles does not promise any order, so script order in the result
                // follows the file system rather than the file names.
                foreach (var jsPath in Directory.GetFiles(jsFolder))
                {
                    // The extension test ignores case, so APP.JS is included. The test looks only
                    // at the ending, so a file like x.min.js counts too.
                    if (jsPath.EndsWith(".js", StringComparison.OrdinalIgnoreCase))
                    {
                        var info = new FileInfo(jsPath);
                        urls.Add(jsVirtualPath + "/" + info.Name);
                    }
                }
            }
            return urls;
        }

        /// <summary>
        /// Same flow as the script listing but for the Styles subfolder and .css files.
        /// </summary>
        public static StringCollection GetSiteStyleSheetUrls(int siteId)
        {
            var styleVirtualPath = GetMediaFolderVirtualPath(StylesFolder, siteId);
            var stylesFolder = GetMediaFolderPath(StylesFolder, siteId);
            var urls = new StringCollection();
            if (Directory.Exists(stylesFolder))
            {
                foreach (var stylePath in Directory.GetFiles(stylesFolder))
                {
                    if (stylePath.EndsWith(".css", StringComparison.OrdinalIgnoreCase))
                    {
                        var info = new FileInfo(stylePath);
                        urls.Add(styleVirtualPath + "/" + info.Name);
                    }
                }
            }
            return urls;
        }

        /// <summary>
        /// Looks only in the site's own Document folder, with no Default fallback. The result is
        /// the virtual path when the file exists on disk and an empty string otherwise.
        /// </summary>
        public static string GetDocumentUrl(string documentName, int siteId)
        {
            var server = HttpContext.Current.Server;
            var documentVirtualPath = "~/Media/" + siteId + "/" + DocumentFolder + "/" + documentName;
            if (!File.Exists(server.MapPath(documentVirtualPath)))
            {
                documentVirtualPath = string.Empty;
            }
            return documentVirtualPath;
        }

        /// <summary>
        /// Compares the lower-cased extension including its dot, so photo.JPEG passes and a name
        /// with no extension yields "" and fails.
        /// </summary>
        public static bool IsValidImageType(string fileName)
        {
            var isValid = false;
            var fileInfo = new FileInfo(fileName);
            var imageExtensions = new List<string>() { ".jpg", ".jpeg", ".gif", ".png" };
            if (imageExtensions.Contains(fileInfo.Extension.ToLowerInvariant()))
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// Returns an empty string when the Common subfolder is missing; otherwise it returns the
        /// mapped disk path.
        /// </summary>
        public static string GetCommonMediaFolder(string subfolder)
        {
            var commonVirtualPath = GetCommonMediaFolderVirtualPath(subfolder);
            var commonFolder = string.Empty;
            if (!string.IsNullOrEmpty(commonVirtualPath))
            {
                commonFolder = HttpContext.Current.Server.MapPath(commonVirtualPath);
            }
            return commonFolder;
        }

        /// <summary>
        /// Unlike the site lookup, this checks the subfolder itself and has no fallback.
        /// </summary>
        public static string GetCommonMediaFolderVirtualPath(string subfolder)
        {
            var server = HttpContext.Current.Server;
            var commonVirtualPath = string.Empty;
            if (Directory.Exists(server.MapPath("~/Media/Common/" + subfolder)))
            {
                commonVirtualPath = "~/Media/Common/" + subfolder;
            }
            return commonVirtualPath;
        }

        /// <summary>
        /// Lists .js files of ~/Media/Common/Js the same way the site listing does; the existence
        /// check on the mapped folder decides whether anything is returned.
        /// </summary>
        public static StringCollection GetCommonJavaScriptUrls()
        {
            var jsVirtualPath = GetCommonMediaFolderVirtualPath(JavaScriptFolder);
            var jsFolder = HttpContext.Current.Server.MapPath(jsVirtualPath);
            var urls = new StringCollection();
            if (Directory.Exists(jsFolder))
            {
                foreach (var jsPath in Directory.GetFiles(jsFolder))
                {
                    if (jsPath.EndsWith(".js", StringComparison.OrdinalIgnoreCase))
                    {
                        var info = new FileInfo(jsPath);
                        urls.Add(jsVirtualPath + "/" + info.Name);
                    }
                }
            }
            return urls;
        }

        /// <summary>
        /// Lists .css files of ~/Media/Common/Styles the same way the site listing does.
        /// </summary>
        public static StringCollection GetCommonStyleSheetUrls()
        {
            var styleVirtualPath = GetCommonMediaFolderVirtualPath(StylesFolder);
            var stylesFolder = HttpContext.Current.Server.MapPath(styleVirtualPath);
            var urls = new StringCollection();
            if (Directory.Exists(stylesFolder))
            {
                foreach (var stylePath in Directory.GetFiles(stylesFolder))
                {
                    if (stylePath.EndsWith(".css", StringComparison.OrdinalIgnoreCase))
                    {
                        var info = new FileInfo(stylePath);
                        urls.Add(styleVirtualPath + "/" + info.Name);
                    }
                }
            }
            return urls;
        }

    }
}
