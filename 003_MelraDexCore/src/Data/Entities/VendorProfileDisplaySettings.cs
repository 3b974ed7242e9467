namespace MelraDex.Core.Data.Entities
{
    /// <summary>
    /// Values are plain identifiers from 1 to 11, not bit flags, and there is no member with value
    /// 0.
    /// </summary>
    public enum VendorProfileDisplaySettings
    {
        /// <summary>
        /// Show Vendor Overview (Description). Identifier used to show and hide vendor overview (description)
        /// </summary>
        Summary = 1,
        /// <summary>
        /// Show Localized Contact Details
        /// </summary>
        LocalizedContactInfo = 2,
        /// <summary>
        /// This has value 3 and no summary, unlike its neighbours.
        /// </summary>
        TopContent = 3,

        /// <summary>
        /// Show All Product Categories - Disabled when Associated Categories is checked
        /// </summary>
        ProductCategories = 4,
        Article = 5,

        Specifications = 6,

        /// <summary>
        /// Show Non-Localized Contact Details
        /// </summary>
        AllContactInfo = 7,
        LeadForm = 8,

        /// <summary>
        /// If ON, show product listings in accordian format on vendor details page
        /// </summary>
        SearchResults = 9,

        /// <summary>
        /// True if all_cnt of product categories is checked
        /// </summary>
        AllProductCategories = 10,

        ///  If ON, shows reviews summary on vendor profile page
        VendorReviews = 11
    }
}
