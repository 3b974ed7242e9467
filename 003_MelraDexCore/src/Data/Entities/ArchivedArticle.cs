/*
 * Keeps an archived article's id, site, title, authors and type, with two independent restore
 * flags.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
    [Serializable]
    public class ArchivedArticle : EntityBase
    {

        public int ArticleId { get; set; }
        public int SiteId { get; set; }
        public string Title { get; set; }
        public string Authors { get; set; }
        public int ArticleTypeId { get; set; }
        public bool IsRestore { get; set; }
        public bool IsRestoreError { get; set; }
    }
}
