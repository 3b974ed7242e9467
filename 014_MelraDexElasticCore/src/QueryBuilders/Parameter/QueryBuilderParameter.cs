/*
 * Enums for document types, sort order, boost modes and product search fields.
 */
namespace MelraDex.Elastic.Core.QueryBuilders.Parameter
{
    /// <summary>
    /// The explicit values leave gaps: ForumThread follows Vendor = 6, so it is 7, and 3 and 5 are
    /// unused.
    /// </summary>
    public enum DocumentType
    {
        None,
        Category,
        Product,
        Article = 4,
        Vendor = 6,
        ForumThread
    }



    public enum Order
    {
        Asc,
        Desc
    }


    public enum BoostMode
    {
        Replace,
        Sum = 2,
        Avg,
        Max,
        Min,
        Multiply
    }


    public enum ProductSearchField
    {
        None,
        ProductName,
        ProductCatalog,
        CategoryName,
        CategoryShortName,
        VendorName = 6,
        VendorKeywords
    }

}
