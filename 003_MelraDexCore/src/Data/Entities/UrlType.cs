/*
 * URL kinds: None 0, Product 1, then ExternalArticleUrl 2 and ExternalCategoryUrl 3 implicitly.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum UrlType
    {
        None = 0,
        Product = 1,
        ExternalArticleUrl,
        ExternalCategoryUrl
    }
}
