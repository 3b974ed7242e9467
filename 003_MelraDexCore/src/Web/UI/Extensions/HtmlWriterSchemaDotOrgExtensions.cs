/*
 * Adds schema.org microdata attributes to HtmlTextWriter output. WriteSchemaDotOrgItemScope writes
 * itemscope and itemtype directly into the tag currently being written. AddSchemaDotOrgItemProp
 * instead queues itemprop for the next tag that is rendered.
 */
using System.Web.UI;

namespace MelraDex.Core.Web.UI.Extensions
{
    public static class HtmlWriterSchemaDotOrgExtensions
    {
        public static void WriteSchemaDotOrgItemScope(this HtmlTextWriter writer, string itemScopeTypeValue)
        {
            writer.WriteAttribute("itemscope", string.Empty);
            writer.WriteAttribute("itemtype", itemScopeTypeValue);
        }

        public static void AddSchemaDotOrgItemProp(this HtmlTextWriter writer, string itemPropValue)
        {
            writer.AddAttribute("itemprop", itemPropValue);
        }
    }
}
