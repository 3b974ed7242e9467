/*
 * Maps a site's article type to a template, optionally tied to a page when PageId is set.
 */
namespace MelraDex.Core.Data.Entities
{
    public class ArticleTypeTemplate : EntityBase
    {
        public int SiteId { get; set; }
        public int ArticleTypeId { get; set; }
        public int TemplateId { get; set; }
        public int? PageId { get; set; }
    }
}
