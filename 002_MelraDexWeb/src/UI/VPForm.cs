/*
 * Form control that renders the base form attributes into a buffer and replaces the action value
 * with the request's raw URL, HTML-attribute-encoded.
 */
using System.Globalization;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace MelraDex.Web.UI
{
    public class VPForm : HtmlForm
    {
        protected override void RenderAttributes(HtmlTextWriter writer)
        {
            var sw = new StringWriter(CultureInfo.InvariantCulture);
            var w = new HtmlTextWriter(sw);
            base.RenderAttributes(w);
            string html = sw.ToString();
            int i = html.IndexOf("action=\"", System.StringComparison.Ordinal);
            if (i >= 0)
            {
                // The search starts after the 8-character action=" prefix, and j lands one past
                // the closing quote. For example, action="x.aspx" at i=0 gives j=15, so Remove
                // deletes exactly that attribute.
                int j = html.IndexOf("\"", i + 8, System.StringComparison.Ordinal) + 1;
                html = html.Remove(i, j - i);
                html = html.Insert(i, "action=\"" + HttpUtility.HtmlAttributeEncode(Page.Request.RawUrl) + "\"");
            }
            writer.Write(html);
        }
    }
}
