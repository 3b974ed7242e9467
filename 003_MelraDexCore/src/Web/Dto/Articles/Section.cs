using System.Collections.Generic;

namespace MelraDex.Core.Web.Dto.Articles
{
    /// <summary>
    /// Article section: persisted properties, settings and an ordered list of resources.
    /// </summary>
    public class Section
    {
        /// <summary>
        /// Both lists start empty rather than null, but the setters can replace them with null.
        /// </summary>
        private List<Resource> _resources = new List<Resource>();
        private List<int> _disabledResourceTypes = new List<int>();

        public Section()
        {
        }

        /// <summary>
        /// The PersistableProperty values are stored as section data, while PersistableSetting
        /// values below are stored as settings.
        /// </summary>
        [PersistableProperty]
        public int Id { get; set; }

        [PersistableProperty]
        [CustomTagsSupported]
        public string Title { get; set; }

        [PersistableProperty]
        public int Page { get; set; }

        [PersistableProperty]
        public int SortOrder { get; set; }

        /// <summary>
        /// Not marked persistable; resources are handled as separate entities.
        /// </summary>
        public List<Resource> Resources
        {
            get { return _resources; }
            set { _resources = value; }
        }

        [PersistableProperty]
        [CustomTagsSupported]
        public string PreviewImageTitle { get; set; }

        [PersistableProperty]
        public string PreviewImageCode { get; set; }

        [PersistableProperty]
        public bool IsPopup { get; set; }

        [PersistableProperty]
        public string CssClass { get; set; }

        [PersistableProperty]
        public bool IsTemplateSection { get; set; }
        
        /// <summary>
        /// Determines if the section may be changed (and possibly deleted).
        /// </summary>
        [PersistableSetting]
        public bool Locked { get; set; }

        /// <summary>
        /// Determines if the internal resources may be reordered 
        /// </summary>
        [PersistableSetting]
        public bool EnableResourceReordering { get; set; }

        /// <summary>
        /// Determines if the CSS class of the section may be changed
        /// </summary>
        [PersistableSetting]
        public bool EnableChangeCssClass { get; set; }

        /// <summary>
        /// Resource types that are not allowed to be added in this section.
        /// </summary>
        public List<int> DisabledResourceTypes
        {
            get { return _disabledResourceTypes; }
            set { _disabledResourceTypes = value; }
        }

        /// <summary>
        /// Points to the original section if this section was added from templates.
        /// The value is used to preserve the template-based sections during section updates.
        /// </summary>
        public int? TemplateSectionId { get; set; }

        /// <summary>
        /// Determines if the section requires the title for preview.
        /// </summary>
        [PersistableSetting]
        public bool IsTitleOptional { get; set; }

        /// <summary>
        /// ToggleSection and ToggleText are separate settings; text may be set while toggling is
        /// off.
        /// </summary>
        [PersistableSetting]
        public bool ToggleSection { get; set; }

        [PersistableSetting]
        public string ToggleText { get; set; }

        [PersistableProperty]
        public string SectionName { get; set; }

        [PersistableProperty]
        public bool HideWhenEmpty { get; set; }
    }   
}
