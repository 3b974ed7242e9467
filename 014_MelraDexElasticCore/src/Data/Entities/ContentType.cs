namespace MelraDex.Elastic.Core.Data.Entities
{
    /// <summary>
    /// Provides the different content types. The string value of this should be equal to the entity name
    /// </summary>
    public enum ContentType
    {
        /// <summary>
        /// None 
        /// </summary>
        None = 0,

        /// <summary>
        /// Category content type.
        /// </summary>
        Category = 1,

        /// <summary>
        /// Product content type.
        /// </summary>
        Product = 2,

        /// <summary>
        /// Product Specification content type.
        /// </summary>
        ProductSpecifications = 3,

        /// <summary>
        /// Article content type.
        /// </summary>
        Article = 4,

        /// <summary>
        /// Site content type.
        /// </summary>
        Site = 5,

        /// <summary>
        /// Vendor content type.
        /// </summary>
        Vendor = 6,

        /// <summary>
        /// Page content type.
        /// </summary>
        Page = 7,

        /// <summary>
        /// Lead content type
        /// </summary>
        Lead = 8,

        /// <summary>
        /// User content type.
        /// </summary>
        User = 9,

        /// <summary>
        /// File content type.
        /// </summary>
        File = 10,

        /// <summary>
        /// Tag content type.
        /// </summary>
        Tag = 11,

        /// <summary>
        /// Exhibition content type.
        /// </summary>
        Exhibition = 12,

        /// <summary>
        /// ExhibitionCategory content type.
        /// </summary>
        ExhibitionCategory = 13,

        /// <summary>
        /// ExhibitionVendor content type.
        /// </summary>
        ExhibitionVendor = 14,

        /// <summary>
        /// ExhibitionVendorSpecial content type.
        /// </summary>
        ExhibitionVendorSpecial = 15,

        /// <summary>
        /// ArticleType content type.
        /// </summary>
        ArticleType = 16,

        /// <summary>
        /// CampaignType content type.
        /// </summary>
        CampaignType = 17,

        /// <summary>
        /// Campaign content type.
        /// </summary>
        Campaign = 18,

        /// <summary>
        /// Author content type.
        /// </summary>
        Author = 19,

        /// <summary>
        /// Forum content type.
        /// </summary>
        Forum = 20,

        /// <summary>
        /// Model content type.
        /// </summary>
        Model = 21,

        /// <summary>
        /// Specification content type.
        /// </summary>
        Specification = 22,

        /// <summary>
        /// ProductVendorPrice content type.
        /// </summary>
        ProductVendorPrice = 23,

        /// <summary>
        /// ProductUrl content type.
        /// </summary>
        ProductUrl = 24,

        /// <summary>
        /// Contact content type.
        /// </summary>
        Contact = 25,

        /// <summary>
        /// SpecificationType content type.
        /// </summary>
        SpecificationType = 26,

        /// <summary>
        /// ActionUrl content type.
        /// </summary>
        ActionUrl = 27,

        /// <summary>
        /// Content type for ForumTopic.
        /// </summary>
        ForumTopic = 28,

        /// <summary>
        /// Content type for ForumThread.
        /// </summary>
        ForumThread = 29,

        /// <summary>
        /// VanityUrl content type.
        /// </summary>
        VanityUrl = 30,

        /// <summary>
        /// SearchGroup content type.
        /// </summary>
        SearchGroup = 31,

        /// <summary>
        /// SearchOption content type.
        /// </summary>
        SearchOption = 32,

        /// <summary>
        /// content type for Product Compression Group
        /// </summary>
        ProductCompressionGroup = 33,

        /// <summary>
        /// content type for VendorSettingsTemplate
        /// </summary>
        VendorSettingsTemplate = 34,

        /// <summary>
        /// content type for VendorSettingsTemplateCurrency
        /// </summary>
        VendorSettingsTemplateCurrency = 35,

        /// <summary>
        /// Fixed Guided Browse content type.
        /// </summary>
        FixedGuidedBrowse = 36,

        /// <summary>
        /// Review Type content type.
        /// </summary>
        ReviewType = 37,

        /// <summary>
        /// Guided Browse content type.
        /// </summary>
        GuidedBrowse = 38,

        /// <summary>
        /// Content Lead Action content type.
        /// </summary>
        ContentLeadAction = 39,

        /// <summary>
        /// All ES Content
        /// </summary>
        AllESContent = 40
    }
}
