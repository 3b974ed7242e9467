/*
 * Wraps the list of ArticleSyncDto items returned for an article restore.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    using System.Collections.Generic;

    public class ArticleRestoreApiResponse
    {
        public List<ArticleSyncDto> Articles { get; set; }
    }
}
