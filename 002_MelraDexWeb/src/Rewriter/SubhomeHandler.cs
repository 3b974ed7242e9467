/*
 * Strips a site-configured subhome prefix and the subhome name after it from
 * SiteContext.UnhandledUrlPart. If the name matches an enabled subhome of the site, its id is
 * added as "shid" to SiteContext.QueryStringParameters. It always returns false, so it only
 * changes context and never ends handling itself.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services;

namespace MelraDex.Web.Rewriter
{
    public class SubhomeHandler : IHandler
    {
        private readonly SiteService _siteService = ServiceFactory.CreateService<SiteService>();
        private readonly CategoryService _categoryService = ServiceFactory.CreateService<CategoryService>();

        public bool Handle()
        {
            if (SiteContext.Current.Site != null)
            {
                //Get the subhome prefix
                SiteParameter subhomePrefixParameter = _siteService.GetSiteParameter(SiteContext.Current.Site.Id, ParameterType.SubHomePrefix);
                StringBuilder unhandledUrlPart = SiteContext.Current.UnhandledUrlPart;

                if (subhomePrefixParameter != null &&
                    !String.IsNullOrEmpty(subhomePrefixParameter.ParameterValue))
                {
                    // The prefix is lowercased and compared ordinally, so a match needs the
                    // unhandled part to be lowercase there too. Example: prefix "Shop" and
                    // "/shop/garden/tools" give "/shop/", leaving "garden/tools", then subhome
                    // name "garden" and remaining "/tools".
                    string urlWithPrefix = '/' + subhomePrefixParameter.ParameterValue.ToLowerInvariant() + '/';
                    if (unhandledUrlPart.ToString().StartsWith(urlWithPrefix, StringComparison.Ordinal))
                    {
                        //Remove prefix
                        unhandledUrlPart.Remove(0, urlWithPrefix.Length);

                        //Get subhome name
                        string url = unhandledUrlPart.ToString();
                        // The subhome name runs up to the next "/", or to the end when none is left.
                        int slashIndex = url.IndexOf('/');
                        string subHomeName = slashIndex < 0 ? url : url.Substring(0, slashIndex);

                        //Remove subHomeName from UnhandledURLPart
                        unhandledUrlPart.Remove(0, subHomeName.Length);

                        //Try to get sub home
                        SubHome subHome = _categoryService.GetEnabledSubHomesBySiteId(SiteContext.Current.Site.Id).FirstOrDefault(s => s.Name.ToLowerInvariant() == subHomeName);
                        if (subHome != null)
                        {
                            SiteContext.Current.QueryStringParameters.Add("shid", subHome.Id.ToString(CultureInfo.InvariantCulture));
                        }
                    }
                }
            }

            return false;
        }
    }
}
