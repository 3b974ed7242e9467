/*
 * Serves robots.txt for the current site. GetRobotsContent builds the base text from the site's
 * own file plus the common file, or from the default file when the site has none. When the request
 * URL contains the site's primary alias, Sitemap lines are added for either the single index file
 * or every sitemap file. The isFileExist flag records whether anything was produced, and when
 * nothing was, the request fails with a 404 HttpException.
 */
namespace MelraDex.Web.Handlers
{
    using System;
    using System.Text;
    using System.Web;
    using MelraDex.Core.Services;
    using System.IO;
    using MelraDex.Core.Data.Entities;
    using File = System.IO.File;

    public class RobotsTxtHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            Site site = SiteContext.Current.Site;

            StringBuilder robotsContent = new StringBuilder();
            
            bool isFileExist = false;

            // The primary alias may be null, and then no Sitemap lines are added at all.
            HttpAlias primaryHttpAlias = ServiceFactory.CreateService<SiteService>().GetPrimaryHttpAlias(site.Id);

            // This replaces the empty builder created above, and the out flag reports whether any
            // robots file was found.
            robotsContent = GetRobotsContent(out isFileExist, context, site);
            
            // and request is with primary http alias only then add sitemap links
            if (null != primaryHttpAlias && context.Request.Url.AbsoluteUri.ToLowerInvariant().Contains(primaryHttpAlias.HttpAliasName.ToLowerInvariant()))
            {
                var mediaService = ServiceFactory.CreateService<MediaService>(); 

                //CHECK FOR SITE INDEX FILE PRESENCE
                var siteIndexFile = mediaService.GetIndexFileNames(SiteContext.Current.Site.Code);

                // SITE INDEX FILE FORMAT - http://localhost/Robots/sitemap/sitemap.xml

                var schema = SiteContext.Current.Site.IsHttps ? "https://" : "http://";       
                // An index file takes precedence, so only one Sitemap line is written and the
                // individual sitemap files are not listed.
                if (!string.IsNullOrEmpty(siteIndexFile))
                {                    
                    if (!isFileExist)
                    {
                        // With no robots file found, this minimal header starts the output so the
                        // Sitemap lines have something to follow, and setting the flag turns the
                        // 404 into a normal response.
                        robotsContent.Append("User-agent: * \nCrawl-delay: 10");
                        isFileExist = true;
                    }
                    robotsContent.AppendLine();
                    robotsContent.Append((mediaService.GetAppRelativePublicSiteSiteMapFolderPath(SiteContext.Current.Site.Code) + "/" + Path.GetFileName(siteIndexFile)).Replace("~", "Sitemap: " + schema + primaryHttpAlias.HttpAliasName));
                }
                else
                {
                    var siteMapFilePaths = mediaService.GetSiteMapFileNames(SiteContext.Current.Site.Code);

                    if (siteMapFilePaths.Length > 0)
                    {
                        if (!isFileExist)
                        {
                            robotsContent.Append("User-agent: * \nCrawl-delay: 10");
                            isFileExist = true;
                        }
                        // Each sitemap file gets its own line, preceded by a line break.
                        foreach (var siteMapFile in siteMapFilePaths)
                        {
                            robotsContent.AppendLine();
                            
                            // SITEMAP FORMAT = Sitemap : http://localhost/Robots/sitemap/sitemap0.xml
                            robotsContent.Append((mediaService.GetAppRelativePublicSiteSiteMapFolderPath(SiteContext.Current.Site.Code) + "/" + Path.GetFileName(siteMapFile)).Replace("~", "Sitemap: " + schema + primaryHttpAlias.HttpAliasName));
                        }
                    }
                }
            }

            // The 404 is reached only when no robots file exists and no Sitemap line was added.
            if (isFileExist)
            {                
                context.Response.Write(robotsContent.ToString());
            }
            else
            {
                throw new HttpException(404, "Page not found", 404);
            }
        }

        /// <summary>
        /// Gets the content for Robots.txt
        /// </summary>
        /// <param name="context"></param>
        /// <param name="site"></param>
        /// <returns></returns>

        private StringBuilder GetRobotsContent(out bool isFileExist, HttpContext context, Site site)
        {
            // Looks for the site-specific file at ~/robots/{site code}/robots.txt first. When it
            // exists, robots.common.txt is appended after a line break. Otherwise
            // robots.default.txt is used alone, and the common file is never added to it.
            StringBuilder robotsContent = new StringBuilder();
            isFileExist = false;

            var serviceRootPath = context.Server.MapPath("~/robots/" + site.Code + "/robots.txt");
            if (File.Exists(serviceRootPath)) // Service specific robots.txt
            {
                isFileExist = true;

                using (StreamReader sr = new StreamReader(serviceRootPath))
                {
                    robotsContent.Append(sr.ReadToEnd());
                }
            }
            // add robots.common.txt
            
            if (isFileExist)            
            {
                var commonFilepath = context.Server.MapPath("~/robots.common.txt");
                if (File.Exists(commonFilepath))
                {
                    using (StreamReader sr = new StreamReader(commonFilepath))
                    {
                        robotsContent.AppendLine();
                        robotsContent.Append(sr.ReadToEnd());
                    }
                }
            }
            else
            {
                var defaultPath = context.Server.MapPath("~/robots.default.txt");
                if (File.Exists(defaultPath))
                {
                    isFileExist = true;
                    using (StreamReader sr = new StreamReader(defaultPath))
                    {
                        robotsContent.Append(sr.ReadToEnd());
                    }
                }
            }

            return robotsContent;
        }
        /// <summary>
        /// The handler keeps no instance fields, and returning true lets ASP.NET reuse one instance
        /// across requests.
        /// </summary>
        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
    }
}
