/*
 * Expands a pipe-separated pda query value into named parameters on
 * SiteContext.Current.QueryStringParameters, and always reports the request unhandled.
 */
using System.Collections.Specialized;
using System.Web;

namespace MelraDex.Web.Rewriter
{
    public class CustomQueryParameterHandler : IHandler
    {
		public bool Handle()
		{
			HandleCustomWebAnalyticsQuery();			
			return false;
		}


		private void HandleCustomWebAnalyticsQuery()
		{
			if (!string.IsNullOrEmpty(HttpContext.Current.Request.QueryString["pda"]))
			{
				var webAnalyticsParams = new NameValueCollection();
				// Segments map by position to ncatid, ppim, soids, vpim and search. Extra segments
				// are ignored and missing ones are not added. For example, 5|x adds ncatid=5 and
				// ppim=x, and empty segments are added as empty values.
				string[] analyticsParamsValue = HttpContext.Current.Request.QueryString["pda"].Split('|');
				for (int i = 0; i < analyticsParamsValue.Length; i++)
				{
					switch (i)
					{
						case 0:
							webAnalyticsParams.Add("ncatid", analyticsParamsValue[0]);
							break;
						case 1:
							webAnalyticsParams.Add("ppim", analyticsParamsValue[1]);
							break;
						case 2:
							webAnalyticsParams.Add("soids", analyticsParamsValue[2]);
							break;
						case 3:
							webAnalyticsParams.Add("vpim", analyticsParamsValue[3]);
							break;
						case 4:
							webAnalyticsParams.Add("search", analyticsParamsValue[4]);
							break;
					}
				}

				SiteContext.Current.QueryStringParameters.Add(webAnalyticsParams);
			}
		}
	}
}
