/*
 * Serves a sitemap file for the current site. It takes the last segment of the raw URL, looks for
 * that name in the site's sitemap folder on disk, and writes the file with a gzip or XML content
 * type. A missing file produces a 404 HttpException.
 */
namespace MelraDex.Web.Handlers
{
    using System.IO;
    using System.Web;
    using MelraDex.Core.Services;
    using System.IO.Compression;

    public class SiteMapXmlHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            // FIND THE FILE IN SITE SITEMAP FOLDER
            var mediaService = ServiceFactory.CreateService<MediaService>();
            // Path.GetFileName keeps only the final segment, so "/a/b/sitemap0.xml" resolves to
            // sitemap0.xml inside the site's folder.
            var filepath = Path.Combine(context.Server.MapPath(mediaService.GetAppRelativePublicSiteSiteMapFolderPath(SiteContext.Current.Site.Code)), Path.GetFileName(context.Request.RawUrl));
            var gzip = false;
            var gzExtension = ".gz";
            // The comparison is case-sensitive, so a ".GZ" request is served as text/xml.
            if (Path.GetExtension(context.Request.RawUrl) == gzExtension)
            {
                gzip = true;
            }
            
            if (File.Exists(filepath))
            {
                if (gzip)
                {
                    context.Response.ContentType = "application/x-gzip";
                }
                else
                {
                    context.Response.ContentType = "text/xml";
                }

                context.Response.WriteFile(filepath);                 
            }
            else
            {
                throw new HttpException(404, "Page not found", 404);
            }
        }

        public bool IsReusable
        {
            get
            {
                return true;
            }
        }
    }
}
