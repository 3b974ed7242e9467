/*
 * Vendor model with no members beyond those it inherits from SearchBaseModel.
 */
namespace MelraDex.Elastic.Core.SearchModels
{
    public class SearchVendorModel : SearchBaseModel
    {
    }
}
