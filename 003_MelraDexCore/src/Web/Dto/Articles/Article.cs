/*
 * Holds an article's id, its sections and page and section flags.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class Article
    {
        /// <summary>
        /// Starts as an empty list, so Sections is not null unless a caller assigns null through
        /// the setter.
        /// </summary>
        private List<Section> _sections = new List<Section>();

        public Article()
        {
        }

        public int Id { get; set; }

        public List<Section> Sections
        {
            get => _sections;
            set => _sections = value;
        }

        public int PageCount { get; set; }

        public bool LockSections { get; set; }

        public bool EnableSectionReordering { get; set; }

        public bool IsTemplate { get; set; }
    }
}
