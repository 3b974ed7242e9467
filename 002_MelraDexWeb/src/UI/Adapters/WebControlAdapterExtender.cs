using System;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace MelraDex.Web.UI.Adapters
{
    /// <summary>
    /// What the control adapters share: whether the adapter renders the control, the wrapper element
    /// around the adapted markup, and the scripts the adapted markup needs.
    /// </summary>
    public class WebControlAdapterExtender
    {
        /// <summary>
        /// The control attribute that turns an adapter off for one control: AdapterEnabled="false".
        /// </summary>
        private const string AdapterEnabledAttribute = "AdapterEnabled";

        private readonly WebControl _adaptedControl;

        public WebControlAdapterExtender(WebControl adaptedControl)
        {
            this._adaptedControl = adaptedControl;
        }

        public WebControl AdaptedControl
        {
            get { return this._adaptedControl; }
        }

        /// <summary>
        /// True unless the control says AdapterEnabled="false".
        /// </summary>
        public bool AdapterEnabled
        {
            get
            {
                bool enabled = true;
                if (this._adaptedControl != null)
                {
                    var value = this._adaptedControl.Attributes[AdapterEnabledAttribute];
                    if (!string.IsNullOrEmpty(value) && !bool.TryParse(value, out enabled))
                    {
                        enabled = true;
                    }
                }

                return enabled;
            }
        }

        /// <summary>
        /// The adapted markup writes its own postback links, so the page is told early that it needs
        /// its postback script for this control.
        /// </summary>
        public void RegisterScripts()
        {
            var page = this._adaptedControl.Page;
            if (page != null)
            {
                page.ClientScript.GetPostBackEventReference(this._adaptedControl, string.Empty);
            }
        }

        /// <summary>
        /// Opens the wrapper div, with the control's client id, the given class and the control's
        /// own CssClass.
        /// </summary>
        public void RenderBeginTag(HtmlTextWriter writer, string cssClass)
        {
            var classes = cssClass;
            if (!string.IsNullOrEmpty(this._adaptedControl.CssClass))
            {
                classes = string.IsNullOrEmpty(classes) ? this._adaptedControl.CssClass : classes + " " + this._adaptedControl.CssClass;
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Id, this._adaptedControl.ClientID);
            if (!string.IsNullOrEmpty(classes))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, classes);
            }

            writer.RenderBeginTag(HtmlTextWriterTag.Div);
        }

        public void RenderEndTag(HtmlTextWriter writer)
        {
            writer.RenderEndTag();
        }

        /// <summary>
        /// Adds the target of a link (e.g. "_blank") to the next tag; none when the target is empty.
        /// </summary>
        public static void AddTargetAttribute(HtmlTextWriter writer, string target)
        {
            if (!string.IsNullOrEmpty(target))
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Target, target);
            }
        }
    }
}
