#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// A Page represents a URL. (a URI for a page, not a file).
    /// </summary>
    [Serializable]
    public class Page : EntityBase
    {
        /// <summary>
        /// Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the predefined page id.
        /// </summary>
        /// <value>The predefined page id.</value>
        public int? PredefinedPageId { get; set; }

        /// <summary>
        /// Gets or sets the parent page id.
        /// </summary>
        /// <value>The parent page id.</value>
        public int? ParentPageId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the title prefix (e.g. VAR Businesses)
        /// </summary>
        /// <value>The title prefix.</value>
        public string TitlePrefix { get; set; }

        /// <summary>
        /// Kept next to TitlePrefix and not printed by ToString.
        /// </summary>
        public string DefaultTitlePrefix { get; set; }

        /// <summary>
        /// Gets or sets the title suffix.
        /// </summary>
        /// <value>The title suffix.</value>
        public string TitleSuffix { get; set; }

        /// <summary>
        /// Not printed by ToString, and neither is DescriptionSuffix.
        /// </summary>
        public string DescriptionPrefix { get; set; }

        public string DescriptionSuffix { get; set; }

        /// <summary>
        /// Gets or sets the template.
        /// </summary>
        /// <value>The template.</value>
        /// <remarks>The template is the filename (ascx file) of the file that will wrap all of the modules on the given page.</remarks>
        public string Template { get; set; }

        /// <summary>
        /// Gets or sets the keywords.
        /// </summary>
        /// <value>The keywords.</value>
        public string Keywords { get; set; }

        /// <summary>
        /// Gets or sets whether this page should appear in navigational controls.
        /// </summary>
        public bool Hidden { get; set; }

        /// <summary>
        /// Gets or sets whether the page requires login to access.
        /// </summary>
        public bool LogIntoView { get; set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <value>The sort order.</value>
        public int SortOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="Page"/> is navigable.
        /// </summary>
        /// <value><c>true</c> if navigable; otherwise, <c>false</c>.</value>
        public bool Navigable { get; set; }

        /// <summary>
        /// Gets or sets the title for specified for navigation modules
        /// </summary>
        public string NavigationTitle { get; set; }

        /// <summary>
        /// LogIntoView is printed under the label LogInToView. The title prefix and suffix fields
        /// and the description prefix and suffix fields are left out.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nSiteId = {0}", SiteId);
            value.AppendFormat("\nPredefinedPageId = {0}", PredefinedPageId);
            value.AppendFormat("\nParentPageId = {0}", ParentPageId);
            value.AppendFormat("\nName = {0}", Name);
            value.AppendFormat("\nTitle = {0}", Title);
            value.AppendFormat("\nTemplate = {0}", Template);
            value.AppendFormat("\nKeywords = {0}", Keywords);
            value.AppendFormat("\nHidden = {0}", Hidden);
            value.AppendFormat("\nLogInToView = {0}", LogIntoView);
            value.AppendFormat("\nSortOrder = {0}", SortOrder);
            value.AppendFormat("\nNavigable = {0}", Navigable);
            value.AppendFormat("\nNavigationTitle = {0}", NavigationTitle);
            return value.ToString();
        }

        /// <summary>
        /// Shallow copy. Every field is a value, a nullable int or a string, so the copy can be
        /// edited without touching the original.
        /// </summary>
        public Page Clone()
        {
            return (Page)MemberwiseClone();
        }
    }
}
