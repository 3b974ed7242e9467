/*
 * Carries a content-to-content link along with a category, a product, a vendor and an article.
 * Each stays null until a caller assigns it, because nothing here sets them.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ContentToContentInformation
    {
        public ContentToContent ContentToContent { get; set; }
        public Category Category { get; set; }
        public Product Product { get; set; }
        public Vendor Vendor { get; set; }
        public Article Article { get; set; }
    }
}
