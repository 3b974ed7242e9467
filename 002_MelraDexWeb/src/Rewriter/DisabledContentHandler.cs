/*
 * Serves the ProductDisabled page for product fixed URLs that belong to the current site. This
 * happens when the product exists but is disabled, or when it is found only among archived
 * products. The rewrite carries the request's query string, the site context's collected
 * parameters and the fixed URL's own parameters, without pageid.
 */
using System.Collections.Specialized;
using System.Web;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using MelraDex.Core.Web;

namespace MelraDex.Web.Rewriter
{
	public class DisabledContentHandler : IHandler
	{
		public bool Handle()
		{
			bool handled = false;

			var fixedUrl = SiteContext.Current.FixedUrl;
			if(fixedUrl != null && fixedUrl.SiteId == SiteContext.Current.Site.Id)
			{
				if(fixedUrl.ContentType == ContentType.Product)
				{
					Product product = ServiceFactory.CreateService<ProductService>().GetProduct(fixedUrl.ContentId);
					int id = 0;
					bool enabled = false;
					if(product != null)
					{
						id = product.Id;
						enabled = product.Enabled;
					}
					else
					{
						//check archived products
						var archivedProduct = ServiceFactory.CreateService<ArchivedProductService>().GetArchivedProductByProductId(fixedUrl.ContentId);
						if (archivedProduct != null)
						{
							id = archivedProduct.Id;
							enabled = false;
						}
						
					}

					// An id of 0 means neither a product nor an archived product was found, so the
					// request stays unhandled.
					if (id != 0 && enabled==false)
					{
						int pageId = ServiceFactory.CreateService<PageService>().GetPageIdForSiteByName(SiteContext.Current.Site.Id, "ProductDisabled");
						// If the site has no ProductDisabled page (id not positive), the request
						// stays unhandled.
						if (pageId > 0)
						{
							handled = true;

							NameValueCollection queryParameters = new NameValueCollection(HttpContext.Current.Request.QueryString);
							// NameValueCollection.Add merges values, so a key present in several
							// sources ends up with comma-joined values rather than being replaced.
							queryParameters.Add(SiteContext.Current.QueryStringParameters);
							queryParameters.Add(UrlRewriter.GetFixedUrlQueryStringParameters(fixedUrl));
							// the ProductDisabled page's fixed url brings its own pageid
							queryParameters.Remove("pageid");

							
							// Stores the original query string on the site context before the
							// rewrite changes the request.
							SiteContext.Current.QueryString = System.Web.HttpContext.Current.Request.Url.Query;

							FixedUrl fixedUrlForPage = ServiceFactory.CreateService<FixedUrlService>().GetFixedUrl(ContentType.Page, pageId);
							SiteContext.Current.LoadPage(pageId);							
							UrlRewriter.RewriteUrl(fixedUrlForPage, queryParameters); 
						}
					}
				}
			}
			return handled;
		}
	}
}
