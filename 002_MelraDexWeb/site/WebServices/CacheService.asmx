<%@ WebService Language="C#" Class="MelraDex.Web.Services.CacheService" %>
// The cache web service that Core's RemoteCacheManager calls (CacheServiceProxy, app setting RemoteCacheServiceUrl);
// the rewriter lets /WebServices/CacheService.asmx through (SkipHandler). Its plainest working form: the operations
// that the callers reach hand on to the site's own code.
using System.Web;
using System.Web.Services;
using MelraDex.Web.Providers;

namespace MelraDex.Web.Services
{
    [WebService(Namespace = "http://dorriria.com/MelraDex/Public/Services/")]
    [WebServiceBinding(Name = "CacheServiceSoap")]
    public class CacheService : WebService
    {
        /// <summary>PageService.ClearSiteMap: the site's pages changed, its site map is built again.</summary>
        [WebMethod]
        public void RemoveSiteMapBuilder(int siteId)
        {
            ((VPSiteMapProvider)SiteMap.Provider).RemoveBuilder(siteId);
        }
    }
}
