/*
 * Assigns a page category to a page id on a site.
 */
namespace MelraDex.Core.Data.Entities
{
    public class PageType : EntityBase
    {      
        public PageCategory PageCategory { get; set; }      
        public int SiteId { get; set; }
        public int PageId { get; set; }
    }
}
