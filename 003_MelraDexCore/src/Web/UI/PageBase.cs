using System;
using System.Collections.Specialized;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace MelraDex.Core.Web.UI
{
	/// <summary>
	/// The base class for all web pages within the system.  If colocated
	/// partner sites have their own code-behind for their pages the page
	/// class(es) would have to subclass this class in order to inherit
	/// this functionality.
	/// </summary>
    public class PageBase : Page
	{
        #region Public methods

        /// <summary>
        /// Adds a stylesheet reference to the placeholder.  This is generally
        /// done in response to search requiring different stylesheets to be
        /// added.
        /// </summary>
        /// <param name="href">URL of the stylesheet</param>
        /// <param name="ph">PlaceHolder to which the stylesheet will be added</param>
        public void AddStyleSheet(string href, PlaceHolder ph)
		{
			// Each call adds a new link with no check for duplicates, so repeated calls add the
			// stylesheet again.
			HtmlLink linkCSS = new HtmlLink();
			
			linkCSS.Attributes["rel"]= "stylesheet";
			linkCSS.Attributes["type"] = "text/css";
			linkCSS.Href = href;

			// add the link to the placeholder
			ph.Controls.Add(linkCSS);
		}

        /// <summary>
        /// Adds a javascript reference to the placeholder.  This is generally
        /// done in response to search requiring different javascript files to be
        /// added.
        /// </summary>
        /// <param name="href">URL of the javascript</param>
        /// <param name="ph">PlaceHolder to which the stylesheet will be added</param>
        public void AddJavaScript(string href, PlaceHolder ph)
        {
            // The href is joined straight into the markup without encoding, so it must not contain
            // a double quote.
            ph.Controls.Add(
                new LiteralControl(
                    @"<script src=""" + href + @""" type=""text/javascript""></script>"));
        }

        /// <summary>
        /// Adds the script only once; an identical string passed again is ignored, though the
        /// comparison is case-sensitive.
        /// </summary>
        public void AddControlJavaScript(string controlScript)
        {
            if (!_controlScripts.Contains(controlScript))
            {
                this._controlScripts.Add(controlScript);
            }
        }
        #endregion

        #region Public properties
        public string Keywords { get; set; }

        /// <summary>
        /// Control scripts
        /// </summary>
        public StringCollection ControlScripts
        {
            // Returns the live collection, so callers can modify it without the duplicate check.
            get { return _controlScripts; }
        }
        #endregion

        #region Private variables
        private StringCollection _controlScripts = new StringCollection();
        #endregion
	}
}
