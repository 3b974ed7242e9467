/*
 * Marks an enum member with the text that EnumExtensions.DisplayName returns for it.
 */
using System;

namespace MelraDex.Core.Web.UI.DisplayAttributes
{
    public class EnumDisplayNameAttribute : Attribute
    {
        public string DisplayName { get; set; }
    }
}
