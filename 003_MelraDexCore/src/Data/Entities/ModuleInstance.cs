#region using

using System;
using System.Text;

#endregion

namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Represents a module instace.
    /// </summary>
    [Serializable]
    public class ModuleInstance : EntityBase
    {
        /// <summary>
        /// Gets or sets the site id.
        /// </summary>
        /// <value>The site id.</value>
        public int SiteId { get; set; }

        /// <summary>
        /// Nullable, so an instance may have no page id.
        /// </summary>
        public int? PageId { get; set; }

        /// <summary>
        /// Gets or sets the module id.
        /// </summary>
        /// <value>The module id.</value>
        public int ModuleId { get; set; }

        /// <summary>
        /// Gets or sets the pane.
        /// </summary>
        /// <value>The pane.</value>
        public string Pane { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the title link URL.
        /// </summary>
        /// <value>The title link URL.</value>
        public string TitleLinkUrl { get; set; }

        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <value>The sort order.</value>
        public int SortOrder { get; set; }

        /// <summary>
        /// Gets or sets the custom CSS class.
        /// </summary>
        /// <value>The custom CSS class.</value>
        public string CustomCssClass { get; set; }
        /// <summary>
        /// The label says PageId but the value printed is SiteId, so the page id never shows in the
        /// log. Only the module id follows it.
        /// </summary>
        public override string ToString()
        {
            var value = new StringBuilder(base.ToString());
            value.AppendFormat("\nPageId = {0}", SiteId);
            value.AppendFormat("\nModuleId = {0}", ModuleId);
            return value.ToString();
        }

        /// <summary>
        /// Nullable, so an instance may have no parent id.
        /// </summary>
        public int? ParentId { get; set; }
    }
}
