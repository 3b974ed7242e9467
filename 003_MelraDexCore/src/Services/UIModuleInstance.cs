/*
 * Serializable data holder for one placed UI module, whose Children array and nullable
 * ParentModuleInstanceId let instances form a tree.
 */
using System;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Marks this type and its nested Children for runtime serialization, so any field added here
    /// must itself be serializable.
    /// </summary>
    [Serializable]
    public class UIModuleInstance
    {
        private UIModuleInstance[] _children;

        public int ModuleInstanceId { get; set; }

        public int ModuleId { get; set; }

        public string ModuleText { get; set; }

        public bool IsContainer { get; set; }

        public string Title { get; set; }

        public string TitleLinkUrl { get; set; }

        public string Pane { get; set; }

        public string CustomCssClass { get; set; }

        public bool CommonModule { get; set; }

        public bool Enabled { get; set; }

        public int SortOrder { get; set; }

        /// <summary>
        /// Defaults to null, not an empty array, and the setter stores the given array without
        /// copying it.
        /// </summary>
        public UIModuleInstance[] Children
        {
            get { return _children; }
            set { _children = value; }
        }

        public int? ParentModuleInstanceId { get; set; }

        public bool ModuleSettingsAvailable { get; set; }

        public bool CommonModuleDeleted { get; set; }
    }
}
