/*
 * Renders an ASP.NET Menu as nested ul and li markup when the extender reports the adapter
 * enabled, and otherwise hands each render stage back to the base MenuAdapter. RenderContents
 * starts BuildItems at the root items, and BuildItems and BuildItem recurse through child items,
 * leaving out items whose Value is "hidden" and giving each li position, level, selection and
 * action classes. RenderMenuActions parses an item's Value into the two action fields just before
 * BuildItem reads them, so that parse must come before the item's attributes. On Internet Explorer
 * a script resource and a per-menu startup call are also registered.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.Adapters;

namespace MelraDex.Web.UI.Adapters
{
    public class MenuAdapter : System.Web.UI.WebControls.Adapters.MenuAdapter
    {
        /// <summary>
        /// Holds the action classes for the item BuildItem is writing. RenderMenuActions clears it
        /// for each item, and BuildItem reads it before recursing into children, so a child's parse
        /// never overwrites a value its parent still needs.
        /// </summary>
        private string _actionClasses = string.Empty;

        /// <summary>
        /// Item Value that hides an item: such items are not counted or rendered, and they do not
        /// make a parent a trunk or branch.
        /// </summary>
        public const string HiddenItem = "hidden";
        public const string VisibleItem = "visible";
        /// <summary>
        /// Value prefix that triggers action parsing. After parsing, the item's Value is replaced
        /// by this constant, which also keeps a postback href off the link.
        /// </summary>
        public const string Action = "nav-menu-action";
        public const string RootAction = "nav-root-action";

        /// <summary>
        /// Holds name/value pairs written as data- attributes on the current li, or null when the
        /// action Value carries no data part.
        /// </summary>
        Dictionary<string, string> _dataAttributes = null;

        WebControlAdapterExtender _extender;
        /// <summary>
        /// Builds the extender lazily and rebuilds it when its adapted control differs from
        /// Control, so it follows the control this adapter currently serves.
        /// </summary>
        private WebControlAdapterExtender Extender
        {
            get
            {
                if (_extender == null && Control != null ||
                   _extender != null && Control != _extender.AdaptedControl)
                {
                    _extender = new WebControlAdapterExtender(Control);
                }

                return _extender;
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            if (Extender.AdapterEnabled)
            {
                RegisterScripts();
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            // The base adapter's pre-render runs only in the disabled case.
            if (!Extender.AdapterEnabled)
            {
                base.OnPreRender(e);
            }
        }

        protected override void RenderBeginTag(HtmlTextWriter writer)
        {
            if (Extender.AdapterEnabled)
            {
                // The class name joins "menu" with the Orientation name, for example menuVertical
                // for a vertical menu.
                Extender.RenderBeginTag(writer, string.Format("menu{0}", Control.Orientation));
            }
            else
            {
                base.RenderBeginTag(writer);
            }
        }

        protected override void RenderEndTag(HtmlTextWriter writer)
        {
            if (Extender.AdapterEnabled)
            {
                Extender.RenderEndTag(writer);
            }
            else
            {
                base.RenderEndTag(writer);
            }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (Extender.AdapterEnabled)
            {
                // Passing isRoot true gives only the outermost ul the "menu" class; nested lists
                // come from BuildItem with isRoot false.
                BuildItems(Control.Items, true, writer);
            }
            else
            {
                base.RenderContents(writer);
            }
        }

        // The standard supports +2 classes at each list item level.
        //  1. To support menu items without child items - not trunk, not branch - menuLeaf
        //  2. To support client hit area hacks for items with child menus - not trunk, but branch - menuBranch
        //  3. To support item levels menus - trunk with branch - menuTrunk
        private static string GetItemLevelClass(MenuItem item)
        {
            // Count is tested first so HasValidChildItems only runs on non-empty lists. For
            // example, a depth-0 item with one visible child gives "menuTrunk hasChild", a depth-2
            // item with visible children gives "menuBranch hasChild", and an item whose children
            // are all hidden gives "menuLeaf".
            string classString;
            if (item.ChildItems.Count > 0 && item.Depth == 0 && HasValidChildItems(item.ChildItems))
            {
                classString = "menuTrunk hasChild";
            }
            else if (item.ChildItems.Count > 0 && HasValidChildItems(item.ChildItems))
            {
                classString = "menuBranch hasChild";
            }
            else
            {
                classString = "menuLeaf";
            }
            return classString;
        }

        private void RenderMenuActions(MenuItem item)
        {            
            _actionClasses = string.Empty;
            _dataAttributes = null;
            // Parses values shaped like nav-menu-action:classes|data. For example,
            // "nav-menu-action:open,wide|id=5,kind=x" gives the classes "nav-menu-action open
            // wide" and the data id=5 and kind=x. A Value matching neither constant is left
            // unchanged.
            var valueArray = item.Value.Split(':'); 
            
            if (valueArray.FirstOrDefault() == MenuAdapter.Action)
            {
                // A Value that is exactly the action constant has no second part, so ?? supplies
                // an empty string; the result is the base class with no data attributes.
                valueArray = (valueArray.Skip(1).FirstOrDefault() ?? string.Empty).Split('|');

                _actionClasses = MenuAdapter.Action + " " + valueArray.First().Replace(',', ' ');

                // Each comma-separated pair is split on '='. A pair without '=' maps its name to
                // itself, and a repeated name makes ToDictionary throw.
                _dataAttributes = valueArray.Last().Length == 0 ? null : valueArray.Last().Split(',').Select((value) => value.Split('=')).ToDictionary(pair => pair.First(), pair => pair.Last());

                // Rewriting Value to the bare constant makes BuildItem skip the postback href for
                // this item.
                item.Value = MenuAdapter.Action;

            }
            else if (valueArray.FirstOrDefault() == MenuAdapter.RootAction)
            {
                // Root actions carry no data attributes, only this one class.
                _actionClasses = " " + MenuAdapter.RootAction;
                item.Value = MenuAdapter.RootAction;
            }
        }

        /// <summary>
        /// Returns on the first child whose Value is not "hidden"; a null Value counts as visible,
        /// and an empty collection gives false.
        /// </summary>
        private static bool HasValidChildItems(MenuItemCollection childItems)
        {
            foreach (MenuItem item in childItems)
            {
                if (item.Value != HiddenItem)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// A null or disabled item is never a link; otherwise it needs either a URL or
        /// selectability for postback.
        /// </summary>
        private static bool IsLink(MenuItem item)
        {
            return item != null
                && item.Enabled
                && (!string.IsNullOrEmpty(item.NavigateUrl) || item.Selectable);
        }

        private static string GetItemClass(Menu menu, MenuItem item)
        {
            string classString = "menuNonLink";
            if (item != null)
            {
                // && binds tighter than ||, so items shallower than StaticDisplayLevels use the
                // static template and deeper ones use the dynamic template. For example, with
                // StaticDisplayLevels 1, a depth-0 item counts as a template when
                // StaticItemTemplate is set. This test matches the one in BuildItem.
                if (item.Depth < menu.StaticDisplayLevels && menu.StaticItemTemplate != null
                   || item.Depth >= menu.StaticDisplayLevels && menu.DynamicItemTemplate != null)
                {
                    classString = "menuTemplate";
                }
                else if (IsLink(item))
                {
                    classString = "menuLink";
                }
            }

            return classString;
        }

        private static bool VisibleItemExists(MenuItemCollection items)
        {
            foreach (MenuItem item in items)
            {
                // A null Value is treated as empty and so counts as visible, the same as in
                // BuildItems.
                if (MenuAdapter.HiddenItem != (item.Value ?? string.Empty))
                {
                    return true;
                }
            }

            return false;
        }

        private void RegisterScripts()
        {
            Extender.RegisterScripts();

            // For IE, a web-resource include is registered once per adapter type, plus a startup
            // call keyed by ClientID so each menu on the page gets its own MakeHoverMenu call.
            if (Browser.IsBrowser("IE"))
            {
                var type = GetType();
                string key = "MelraDex.Web.UI.Adapters.JavaScript.MenuAdapter.js";
                string url = Page.ClientScript.GetWebResourceUrl(type, key);
                if (!Page.ClientScript.IsClientScriptIncludeRegistered(type, key))
                    Page.ClientScript.RegisterClientScriptInclude(type, key, Page.ResolveUrl(url));

                Page.ClientScript.RegisterStartupScript(type, "VPMenuIEFix" + Control.ClientID, string.Format(CultureInfo.InvariantCulture, "MakeHoverMenu('{0}');", Control.ClientID), true);
            }
        }

        private void BuildItems(MenuItemCollection items, bool isRoot, HtmlTextWriter writer)
        {
            // The first pass counts visible items so the last visible one is known before any li
            // is written. For example, [A, hidden, B, C] counts 3: A gets first, B gets neither,
            // and C gets last.
            int currentVisible = 0;
            int currentIndex = 0;
            bool firstItem = false;
            bool lastItem = false;

            foreach (MenuItem item in items)
            {
                if (MenuAdapter.HiddenItem != (item.Value ?? string.Empty))
                {
                    currentVisible++;
                }
            }

            // When every item is hidden, no ul is written at all, so no empty list appears.
            if (items.Count > 0 && VisibleItemExists(items))
            {
                writer.WriteLine();

                if (isRoot)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "menu");
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Ul);
                foreach (MenuItem item in items)
                {
                    if (MenuAdapter.HiddenItem != (item.Value ?? string.Empty))
                    {
                        currentIndex++;
                        if (currentIndex == 1)
                        {
                            firstItem = true;
                        } 
                        else if (currentVisible == currentIndex)
                        {
                            lastItem = true;
                        }

                        // Passing currentVisible lets BuildItem mark a lone visible item as both
                        // first and last.
                        BuildItem(item, writer, firstItem, lastItem, currentVisible);

                        // firstItem is reset after each item. lastItem needs no reset because it
                        // only becomes true on the final visible item.
                        firstItem = false;
                    }
                }

                writer.RenderEndTag();
            }
        }

        private void BuildItem(MenuItem item, HtmlTextWriter writer, bool firstItem, bool lastItem, int totalVisibleItems)
        {
            var menu = Control;
            if (menu != null && item != null && writer != null)
            {
                
                // This call must come before the class and data attributes below, because it fills
                // the action fields and may rewrite Value, which the href choice tests later.
                RenderMenuActions(item);

                var itemLevelClass = GetItemLevelClass(item);
                var selectedStatusClass = GetSelectStatusClass(item);
                if (!string.IsNullOrEmpty(selectedStatusClass))
                {
                    itemLevelClass += " " + selectedStatusClass;
                }

                if (!string.IsNullOrEmpty(_actionClasses))
                {
                    itemLevelClass += " " + _actionClasses;
                }

                // Attributes added before RenderBeginTag attach to the next tag, so these data-
                // attributes and the class below land on the li. For example, the second of three
                // visible root items, selected and with visible children, gets the class
                // "menuTrunk hasChild selected".
                if (_dataAttributes != null)
                {
                    foreach (var attributes in _dataAttributes)
                    {
                        writer.AddAttribute("data-" + attributes.Key, attributes.Value);
                    }
                }


                // To determine the position of the current list item relative to its siblings, classes are added to support 
                // CSS pseudo classes not supported by some browsers.
                // The "last" class handles more than just the last item however. A container div is used with custom CSS and images
                // for each item. By creating a visible "last" class the container div gets the bordered image with both ends mitered specific to last.
                if (totalVisibleItems == 1)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "first last " + itemLevelClass);
                }
                else if (firstItem)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "first " + itemLevelClass);
                }
                else if (lastItem)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, "last " + itemLevelClass);
                }
                else
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, itemLevelClass);
                }

                writer.RenderBeginTag(HtmlTextWriterTag.Li);

                // Render Static Template or Dynamic Template if Any
                if (item.Depth < menu.StaticDisplayLevels && menu.StaticItemTemplate != null
                   || item.Depth >= menu.StaticDisplayLevels && menu.DynamicItemTemplate != null)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, GetItemClass(menu, item));
                    writer.RenderBeginTag(HtmlTextWriterTag.Div);

                    // The container index is the item's position in the menu's top-level Items.
                    var menuItemTemplateContainer = new MenuItemTemplateContainer(menu.Items.IndexOf(item), item);
                    if (item.Depth < menu.StaticDisplayLevels && menu.StaticItemTemplate != null)
                    {
                        menu.StaticItemTemplate.InstantiateIn(menuItemTemplateContainer);
                    }
                    else
                    {
                        menu.DynamicItemTemplate.InstantiateIn(menuItemTemplateContainer);
                    }

                    menuItemTemplateContainer.DataBind();
                    menuItemTemplateContainer.RenderControl(writer);

                    writer.RenderEndTag();
                }
                else
                {
                    // The tooltip falls back from the item's ToolTip to the menu's ToolTip to the
                    // item text; here it is only used as the image alt text.
                    string tooltip;
                    if (!string.IsNullOrEmpty(item.ToolTip))
                    {
                        tooltip = item.ToolTip;
                    }
                    else if (!string.IsNullOrEmpty(menu.ToolTip))
                    {
                        tooltip = menu.ToolTip;
                    }
                    else
                    {
                        tooltip = item.Text;
                    }

                    // The child menus may be shown not only by hover, but also by keyboard Focus, so show selectable links as well.
                    if (IsLink(item))
                    {
                        // Render the Link
                        if (!string.IsNullOrEmpty(item.NavigateUrl))
                        {
                            // For Standard linked MenuItems the analogous triggers are provided
                            //   Item Text -> NavigateUrl (navigate request)
                            //   SubMenu arrow imaqe -> PostBackUrl (PostBack Request)
                            var href = menu.ResolveClientUrl(item.NavigateUrl);
                            writer.AddAttribute(HtmlTextWriterAttribute.Href, href);
                        }
                        else if (item.Value != Action && item.Value != RootAction)
                        {

                            //Don't render postbacks if main node is action
                            var href = Page.ClientScript.GetPostBackClientHyperlink(menu, 'b' + item.ValuePath.Replace(menu.PathSeparator.ToString(), "\\"), true);
                            // Reached for selectable items with no URL whose Value is not an
                            // action constant, so action items get an a tag with no href. The
                            // postback argument is 'b' plus ValuePath with the path separator
                            // turned into a backslash; for example, Products/Shoes gives
                            // bProducts\Shoes.
                            writer.AddAttribute(HtmlTextWriterAttribute.Href, href);
                        }

                        writer.AddAttribute(HtmlTextWriterAttribute.Class, GetItemClass(menu, item));
                        WebControlAdapterExtender.AddTargetAttribute(writer, item.Target);
                        writer.RenderBeginTag(HtmlTextWriterTag.A);
                    }
                    else
                    {
                        // Everything else
                        writer.AddAttribute(HtmlTextWriterAttribute.Class, GetItemClass(menu, item));
                        // Disabled items, and items with neither a URL nor selectability, render
                        // as a span.
                        writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    }

                    // Render the Image, if any
                    if (!string.IsNullOrEmpty(item.ImageUrl))
                    {
                        // The image goes inside the a or span, ahead of the text.
                        writer.AddAttribute(HtmlTextWriterAttribute.Src, menu.ResolveClientUrl(item.ImageUrl));
                        writer.AddAttribute(HtmlTextWriterAttribute.Alt, tooltip);

                        writer.RenderBeginTag(HtmlTextWriterTag.Img);
                        writer.RenderEndTag();
                    }

                    //display item text
                        //  WCAG 1.0 Requirement (Priority 1) for item.Text to be displayed as text not image

                    writer.Write(item.Text);
                    writer.RenderEndTag();
                }

                // Children render inside this li as a nested ul; BuildItems writes nothing if all
                // of them are hidden.
                if (item.ChildItems != null && item.ChildItems.Count > 0)
                {
                    BuildItems(item.ChildItems, false, writer);
                }

                writer.RenderEndTag(); // LI
            }
        }

        private string GetSelectStatusClass(MenuItem item)
        {
            // Returns "selected" when the item or any descendant is selected, so every ancestor of
            // the current item is highlighted too; otherwise returns empty.
            string classString = string.Empty;
            if (item.Selected)
            {
                classString += "selected";
            }
            else if (IsChildItemSelected(item))
            {
                classString += "selected";
            }

            return classString;
        }

        private bool IsChildItemSelected(MenuItem item)
        {
            bool isChildItemSelected = false;
            if (item != null && item.ChildItems != null)
            {
                isChildItemSelected = IsChildItemSelected(item.ChildItems);
            }

            return isChildItemSelected;
        }

        private bool IsChildItemSelected(MenuItemCollection items)
        {
            bool childItemSelected = false;
            if (items != null)
            {
                foreach (MenuItem item in items)
                {
                    // Searches depth-first and stops at the first selected item found at any
                    // depth; a null collection gives false.
                    if (item.Selected || IsChildItemSelected(item.ChildItems))
                    {
                        childItemSelected = true;
                        break;
                    }
                }
            }

            return childItemSelected;
        }
    }
}
