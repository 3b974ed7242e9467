/*
 * Base for user controls that exposes the current page and site ids from SiteContext, and on load
 * hands a same-named .js file beside the .ascx to the hosting PageBase.
 */
using System;
using System.IO;
using MelraDex.Core.Services;

namespace MelraDex.Web.UI
{
    public abstract class UserControlBase : System.Web.UI.UserControl
    {
        public PageBase PageBase { get; set; }

        public int PageId
        {
            get { return SiteContext.Current.CurrentPage.Id; }
        }

        public int SiteId
        {
            get { return SiteContext.Current.Site.Id; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            AddJavaScript();
        }

        protected void AddJavaScript()
        {
            // For example, ~/Controls/Nav.ascx becomes ~/Controls/Nav.js. Nothing happens when
            // that file is missing or the page is not a PageBase.
            var file = AppRelativeVirtualPath.Replace(".ascx", ".js");
            if (File.Exists(Server.MapPath(file)))
            {
                var pageBase = Page as PageBase;
                if (pageBase != null)
                {
                    pageBase.AddControlJavaScript(file);
                }
            }
        }
    }

    public class UserControlBaseCollection : MelraDex.Core.Collections.Collection<UserControlBase>
    {
    }
}
