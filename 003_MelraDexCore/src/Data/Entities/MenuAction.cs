/*
 * Holds a menu action's type, text and custom CSS for one site.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable()]
    public class MenuAction : EntityBase
    {
        public MenuActionType MenuActionType { get; set; }
        public string MenuActionText { get; set; }
        public string MenuActionCustomCss { get; set; }
        public int SiteId { get; set; }
    }

  
}
