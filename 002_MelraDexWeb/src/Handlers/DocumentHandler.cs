namespace MelraDex.Web.Handlers
{
    using System.IO;
    using System.Web;
    using MelraDex.Core.Services;

    /// <summary>
    /// Serves the PDF documents of the current site (~/Handlers/DocumentHandler.ashx, to which the
    /// rewriter sends every ".pdf" request) from the site's document folder.
    /// </summary>
    public class DocumentHandler : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            var mediaService = ServiceFactory.CreateService<MediaService>();

            // The raw url is the one requested before the rewrite. Only its file name is used, so a
            // request cannot leave the site's document folder.
            var requestedPath = context.Request.RawUrl.Split('?')[0];
            var documentName = Path.GetFileName(HttpUtility.UrlDecode(requestedPath));
            var filePath = context.Server.MapPath(mediaService.GetAppRelativePublicSiteDocumentPath(SiteContext.Current.Site.Code, documentName));

            if (!string.IsNullOrEmpty(documentName) && File.Exists(filePath))
            {
                context.Response.ContentType = "application/pdf";
                context.Response.WriteFile(filePath);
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
