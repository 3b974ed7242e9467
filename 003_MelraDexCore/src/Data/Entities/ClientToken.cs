/*
 * Holds a named client's email, token and site, with a site-logo flag. ToString renders all five
 * of these after the base entity's text.
 */
using System;
using System.Text;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class ClientToken : EntityBase
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Token { get; set; }
        public int SiteId { get; set; }
        public bool SiteLogo { get; set; }

        public override string ToString()
        {
            // Every property of this class is printed, the Token value included, each on its own
            // line after the base text.
            StringBuilder textString = new StringBuilder(base.ToString());

            textString.AppendFormat("\nSiteId = {0}", SiteId);
            textString.AppendFormat("\nName = {0}", Name);
            textString.AppendFormat("\nEmail = {0}", Email);
            textString.AppendFormat("\nToken = {0}", Token);
            textString.AppendFormat("\nSiteLogo = {0}", SiteLogo);
            return textString.ToString();
        }

    }
}
