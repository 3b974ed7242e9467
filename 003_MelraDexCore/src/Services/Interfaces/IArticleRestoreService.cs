/*
 * Declares two operations: restore an archived article from a DTO, and re-archive an Article
 * entity.
 */
using MelraDex.Core.Data.Dto.Sync.ArticleSync;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Services.Interfaces
{
    public interface IArticleRestoreService
    {
        void RestoreArchivedArticle(ArticleRestoreEntityDto articleEntityDto);
        void RearchiveArticle(Article article);
    }
}
