/*
 * Data holder for a breadcrumb trail: a list of navigation links plus the current page and display
 * flags. The list is created once per instance and its property has no setter, so callers add
 * links to that same list instead of replacing it.
 */
namespace MelraDex.Web.Providers
{
    using System.Collections.Generic;
    using MelraDex.Web.Helpers;

    public class Breadcrumb
    {
        private List<NavigationLink> _navigationLinkList = new List<NavigationLink>();
        public Breadcrumb()
        {
        }

        public List<NavigationLink> NavigationLinkList
        {
            get { return this._navigationLinkList; }
        }
        public string CurrentPage
        {
            get;
            set;
        }

        public string CurrentPageTitle
        {
            get;
            set;
        }

        public bool IsHideCurrentPage
        {
            get;
            set;
        }
        public bool IsDisplayCurrentPageAtTheEnd
        {
            get;
            set;
        }
        public bool IsDisplayLastItemAsLink
        {
            get;
            set;
        }
    }
}
