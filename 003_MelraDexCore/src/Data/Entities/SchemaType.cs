/*
 * Schema kinds with explicit values 1 to 5, and None as 0, which is the default.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum SchemaType
    {
        #region Enumeration Members

        None = 0,
        Product = 1,
        WebPage = 2,
        AggreageRating = 3,
        Review = 4,
        Article = 5

        #endregion Enumeration Members
    }
}
