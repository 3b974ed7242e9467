/*
 * Writes a maintenance response for the current host and ends the request. The site entry is found
 * in ~/Offline.xml by matching each Site element's Name against the request host. Its Id selects
 * an Offline.htm or Offline.html page under ~/Media/{Id}/, and its Message supplies the text. A
 * found page is written in preference to the message, and a built-in text is used when no message
 * is found.
 */
namespace MelraDex.Web.Rewriter
{
    using System.IO;
    using System.Web;
    using System.Xml;

    #region Using Directives
    #endregion

    public static class OfflineHelper
    {
        #region Public Methods
        public static void WriteOfflineMessage()
        {
            string text = string.Empty;
            string offlineFile = string.Empty;
            string filePath = HttpContext.Current.Server.MapPath("~/Offline.xml");
            if (File.Exists(filePath))
            {
                // A null XmlResolver stops the document from loading external resources such as
                // DTDs.
                var doc = new XmlDocument { XmlResolver = null };
                doc.Load(filePath);

                XmlNodeList nodeList = doc.DocumentElement.SelectNodes("Site");
                string host = HttpContext.Current.Request.Url.Host.ToLowerInvariant();
                foreach (XmlNode node in nodeList)
                {
                    string name = GetText(node.SelectSingleNode("Name"));

                    if (host.Contains(name.ToLowerInvariant()))
                    {
                        // site has been matched
                        int id = GetInt(node.SelectSingleNode("Id"));
                        // A missing, zero or non-numeric Id gives 0 and skips the page lookup,
                        // leaving only the message.
                        if (id > 0)
                        {
                            string path = HttpContext.Current.Server.MapPath("~/Media/" + id + "/Offline.htm");
                            if (File.Exists(path))
                            {
                                offlineFile = path;
                            }
                            else
                            {
                                path = HttpContext.Current.Server.MapPath("~/Media/" + id + "/Offline.html");
                                if (File.Exists(path))
                                {
                                    offlineFile = path;
                                }
                            }
                        }

                        text = GetText(node.SelectSingleNode("Message"));
                        break;
                    }
                }
            }

            if (string.IsNullOrEmpty(text))
            {
                text = "Site down for maintenance.";
            }

            if (string.IsNullOrEmpty(offlineFile))
            {
                HttpContext.Current.Response.Write(text);
                // Response.End stops any further processing of the request.
                HttpContext.Current.Response.End();
            }
            else
            {
                HttpContext.Current.Response.WriteFile(offlineFile);
                HttpContext.Current.Response.End();
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Returns an empty string for a missing node.
        /// </summary>
        private static string GetText(XmlNode node)
        {
            string result = string.Empty;
            if (node != null)
            {
                result = node.InnerText;
            }

            return result;
        }

        /// <summary>
        /// Returns 0 for a missing node or for text that is not an integer, since TryParse sets the
        /// result to 0 on failure.
        /// </summary>
        private static int GetInt(XmlNode node)
        {
            int result = 0;
            if (node != null)
            {
                int.TryParse(node.InnerText, out result);
            }

            return result;
        }
        #endregion
    }
}
