/*
 * Defines one flat set of public string constants that other code uses as keys when reading and
 * writing per-module settings, so a setting is spelled once and referred to by name everywhere
 * else. There are no methods, instances or shared state: each member is a compile-time constant,
 * and its quoted value is the key, not its field name. C# copies const values into each assembly
 * that references them at compile time, so an edited value reaches another assembly only after
 * that assembly is rebuilt. A setting looked up by an edited string will not match an entry
 * recorded under the old string.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// This class contains Key value constants used for property creation on the ModuleSetting class
    /// </summary>
    public static class ModuleSettingKey
    {
        /// <summary>
        /// Here the value equals the field name, so SearchResultContentType yields
        /// "SearchResultContentType". Later groups break this pattern, so a field name alone does
        /// not reveal the key string. Because these are const, they can also serve as switch case
        /// labels or attribute arguments, which a static readonly field could not.
        /// </summary>
        public const string SearchResultContentType = "SearchResultContentType";
        /// <summary>
        /// The value ends in the singular "Result". SearchResultNumberOfDatabaseResults and
        /// SearchResultNumberOfModuleResults further down are different strings, so they address
        /// entries separate from this one.
        /// </summary>
        public const string SearchResultNumberOfResult = "SearchResultNumberOfResult";

        
        /// <summary>
        /// The field carries a Matrix prefix, but the key is the bare string "PageSize". Any code
        /// that uses the literal "PageSize" as a setting key reaches the same entry as
        /// ModuleSettingKey.MatrixPageSize. A second constant given that value would share the
        /// entry as well.
        /// </summary>
        public const string MatrixPageSize="PageSize";
        
        /// <summary>
        /// The MatrixVerticalMatrix fields drop the VerticalMatrix part from their values, so
        /// MatrixVerticalMatrixEnableVendorFiltering stores under "MatrixEnableVendorFiltering".
        /// Renaming these fields leaves the key alone, but editing the quoted strings changes the
        /// key.
        /// </summary>
        public const string MatrixVerticalMatrixEnableVendorFiltering = "MatrixEnableVendorFiltering";
        public const string MatrixVerticalMatrixEnableSpecificationLink = "MatrixEnableSpecificationLink";
        public const string MatrixVerticalMatrixEnableFullTextSearch = "MatrixEnableFullTextSearch";
        /// <summary>
        /// The value capitalises the S in ElasticSearch. ArticleListEnableElasticsearch further
        /// down writes a lowercase s, and under ordinal comparison, the .NET default for string
        /// equality, those spellings differ.
        /// </summary>
        public const string MatrixVerticalMatrixEnableElasticSearch = "MatrixEnableElasticSearch";
        /// <summary>
        /// This is a key of its own rather than a variant of the one above.
        /// "MatrixEnableElasticSearch" and "MatrixEnableSqlElasticSearch" are unrelated strings to
        /// any lookup, so each must be read through its own constant.
        /// </summary>
        public const string MatrixVerticalMatrixEnableSqlElasticSearch = "MatrixEnableSqlElasticSearch";
        public const string MatrixVerticalMatrixShowMoreVersionsText = "MatrixShowMoreVersionsText";
        public const string MatrixVerticalMatrixDisableLocalizationFilter="MatrixDisableLocalizationFilter";
        /// <summary>
        /// Naming runs the other way here: the field lacks the Matrix prefix, while its value
        /// "MatrixDisableColumnBasedMatrixSort" has it. A text search for the field name will not
        /// find places where the key string is written out.
        /// </summary>
        public const string DisableColumnBasedMatrixSort="MatrixDisableColumnBasedMatrixSort";
        /// <summary>
        /// StaticHtml stores under the short key "Html". Any other constant or literal using "Html"
        /// as a key would read and write the same entry as this one.
        /// </summary>
        public const string StaticHtml = "Html";

        /// <summary>
        /// The LeadForm...Required fields drop the LeadForm prefix in their values, so
        /// LeadFormSalutationRequired is "SalutationRequired". There are eleven Required keys,
        /// running from Salutation to Fax. None exists for EmailAddress or Country, although the
        /// Text group below has both.
        /// </summary>
        public const string LeadFormSalutationRequired = "SalutationRequired";
        public const string LeadFormFirstNameRequired = "FirstNameRequired";
        public const string LeadFormLastNameRequired = "LastNameRequired";
        public const string LeadFormAddressLine1Required = "AddressLine1Required";
        public const string LeadFormAddressLine2Required = "AddressLine2Required";
        public const string LeadFormCityRequired = "CityRequired";
        public const string LeadFormStateProvinceRequired = "StateProvinceRequired";
        public const string LeadFormZipPostalCodeRequired = "ZipPostalCodeRequired";
        public const string LeadFormInstitutionRequired = "InstitutionRequired";        
        public const string LeadFormPhoneRequired="PhoneRequired";
        public const string LeadFormFaxRequired = "FaxRequired";

        /// <summary>
        /// The thirteen Text keys follow the same unprefixed pattern, for example "FirstNameText".
        /// They pair with the Required keys by field stem, so LeadFormCityRequired goes with
        /// LeadFormCityText. LeadFormEmailAddressText and LeadFormCountryText have no Required
        /// partner.
        /// </summary>
        public const string LeadFormSalutationText = "SalutationText";
        public const string LeadFormFirstNameText = "FirstNameText";
        public const string LeadFormLastNameText = "LastNameText";
        public const string LeadFormEmailAddressText = "EmailAddressText";
        public const string LeadFormAddressLine1Text = "AddressLine1Text";
        public const string LeadFormAddressLine2Text = "AddressLine2Text";
        public const string LeadFormCityText = "CityText";
        public const string LeadFormStateProvinceText = "StateProvinceText";
        public const string LeadFormZipPostalCodeText = "ZipPostalCodeText";
        public const string LeadFormCountryText = "CountryText";
        public const string LeadFormInstitutionText = "InstitutionText";
        public const string LeadFormPhoneText="PhoneText";
        public const string LeadFormFaxText = "FaxText";

    	/// <summary>
    	/// The value is "FieldOrder", again without the LeadForm prefix that the field name
    	/// carries. This class defines only the key, so the format of the order it holds is decided
    	/// by whatever reads it.
    	/// </summary>
    	public const string LeadFormFieldOrder="FieldOrder";
        
        public const string AdvertisementType = "AdvertisementType";

        public const string ArticleListPageSize = "ArticleListPageSize";
        /// <summary>
        /// The value is "RandomizedArticleListNumberofArticles", with a lowercase "of", while the
        /// field uses "Of". Code that types the key by hand with a capital O builds a different
        /// string, and an ordinal comparison or a default Dictionary&lt;string, T&gt; would treat
        /// the two as different keys.
        /// </summary>
        public const string RandomizedArticleListNumberOfArticles = "RandomizedArticleListNumberofArticles";

        /// <summary>
        /// The maximum and minimum keys are only names. Nothing here keeps the minimum at or below
        /// the maximum, or sets a default for either; any such rule has to live where the values
        /// are read.
        /// </summary>
        public const string MaximumRandomizationNumberArticleList = "MaximumRandomizationNumberArticleList";
        public const string MinimumRandomizationNumberArticleList = "MinimumRandomizationNumberArticleList";

        /// <summary>
        /// Each forum page-size key uses its field name as its value. ForumThreadPageSize here and
        /// ForumThreadListThreadsPerPage in the forum region further down are different keys, even
        /// though both concern threads per page.
        /// </summary>
        public const string ForumThreadPageSize = "ForumThreadPageSize";
        public const string ForumRecentThreadPageSize = "ForumRecentThreadPageSize";
        public const string ForumUserProfilePageSize = "ForumUserProfilePageSize";
        public const string ForumPostPageSize = "ForumPostPageSize";
        /// <summary>
        /// ForumPostListSorting names the list. The paging key for the same list,
        /// ForumPostListPagingOnTop, appears further down with the other PagingOnTop keys.
        /// </summary>
        public const string ForumPostListSorting = "ForumPostListSorting";

        public const string ArticleListMaxArticles = "ArticleListMaxArticles";
        /// <summary>
        /// ArticleListMaxArticles and ArticleListMaxArticlesToRandomized share a prefix but are
        /// separate strings. A lookup for one never returns the other.
        /// </summary>
        public const string ArticleListMaxArticlesToRandomized = "ArticleListMaxArticlesToRandomized";

        public const string ArticleListPaging = "ArticleListPaging";

        /// <summary>
        /// The value spells Elasticsearch with a lowercase s. Matrix and ElasticSearch keys
        /// elsewhere capitalise it, so copying the casing from a neighbouring key would produce a
        /// string that does not match this one.
        /// </summary>
        public const string ArticleListEnableElasticsearch = "ArticleListEnableElasticsearch";

        public const string ArticleListAutoFilter = "ArticleListAutoFilter";

        public const string ArticleListVideoList = "ArticleListVideoList";

        public const string ArticleListShowVideoThumbnail = "ArticleListShowVideoThumbnail";

        public const string ArticleListBrightcoveVideoPlayerId = "ArticleListBrightcoveVideoPlayerId";

        public const string ArticleListManualListing = "ArticleListManualListing";

        public const string ArticleDetailUseArticleTitleAsModuleTitle = "ArticleDetailUseArticleTitleAsModuleTitle";
        public const string ArticleDetailAssociatedSections = "ArticleDetailAssociatedSections";

        public const string ArticleListDisplayFilter = "ArticleListDisplayFilter";

        public const string ArticleListUnpublishedList = "ArticleListUnpublishedList";

        public const string ArticleListDatePublished = "ArticleListDatePublished";

        public const string FooterText = "FooterText";

        /// <summary>
        /// The field writes "Subcategories", but the value is
        /// "DirectoryIsSplitSubCategoriesIntoTwoColumns" with a capital C, and the value is what
        /// gets matched. DirectoryChildCategoriesTwoColumns further down is a different key.
        /// </summary>
        public const string DirectoryIsSplitSubcategoriesIntoTwoColumns = "DirectoryIsSplitSubCategoriesIntoTwoColumns";

        /// <summary>
        /// The ArticleList prefix appears only in the field name; the stored key is
        /// "SynopsisReadMoreLinkText".
        /// </summary>
        public const string ArticleListSynopsisReadMoreLinkText = "SynopsisReadMoreLinkText";

        /// <summary>
        /// ArticleListThumbnailSize is stored as "ThumbnailDisplaySize".
        /// RandomizedArticleListThumbnailSize and ArticleListCustomThumbnailSize below keep their
        /// field names as their values.
        /// </summary>
        public const string ArticleListThumbnailSize = "ThumbnailDisplaySize";


        public const string RandomizedArticleListThumbnailSize = "RandomizedArticleListThumbnailSize";

        public const string ArticleListCustomThumbnailSize = "ArticleListCustomThumbnailSize";

        /// <summary>
        /// The value "ArticleSynopsisLength" omits the List part of the field name. The randomized
        /// counterpart below likewise stores "RandomizedArticleSynopsisLength" rather than its full
        /// field name.
        /// </summary>
        public const string ArticleListArticleSynopsisLength = "ArticleSynopsisLength";

        public const string RandomizedArticleListArticleSynopsisLength = "RandomizedArticleSynopsisLength";

        public const string ArticleListArticleTitleTruncateLength = "ArticleListArticleTitleTruncateLength";

        public const string ArticleFilteringElements = "ArticleFilteringElements";

        public const string ArticleAutomaticFilterType = "ArticleAutomaticFilterType";

        /// <summary>
        /// The field is RssFeedArticle, but the value is "RSSFeedArticleList": the letters are
        /// upper case and "List" is added. Searching for the field name in text will not find the
        /// stored key.
        /// </summary>
        public const string RssFeedArticle = "RSSFeedArticleList";

        /// <summary>
        /// Stored under "DisplayShortTitle", with no ArticleList prefix.
        /// FeaturedVendorArticlesUseShortTitle further down is a different key.
        /// </summary>
        public const string ArticleListDisplayShortTitle = "DisplayShortTitle";

        public const string LeadFormCustomText = "LeadFormCustomText";

        public const string LeadFormBackButtonText = "LeadFormBackButtonText";

        public const string DirectoryShowTopLevelAsNormalView = "DirectoryShowTopLevelAsNormalView";

        public const string DirectoryDigestLength = "DirectoryDigestLength";

        public const string ProductDetailEnableCompanyProductPageLinks = "ProductDetailEnableCompanyProductPageLinks";

        public const string ProductDetailShowLinksInSeparateWindow = "ProductDetailShowLinksInSeparateWindow";

        public const string HorizontalMatrixProductDescriptionTruncateLength = "HorizontalMatrixProductDescriptionTruncateLength";

        public const string HorizontalMatrixDisplayCatalogNumber = "HorizontalMatrixDisplayCatalogNumber";
        public const string VerticalMatrixDisplayCatalogNumber = "VerticalMatrixDisplayCatalogNumber";

        public const string LeadFormThankYouCustomText = "LeadFormThankYouCustomText";

        public const string PasswordResetExpireDates = "PasswordResetExpireDates";

        public const string LeadFormConfirmationEmailBody = "LeadFormConfirmationEmailBody";

        public const string LeadFormConfirmationEmailSubject = "LeadFormConfirmationEmailSubject";

        public const string LeadFormPagingOnClientSide = "LeadFormPagingOnClientSide";

        public const string IsPrimaryArticleDetailModule = "IsPrimaryArticleDetailModule";

        public const string ArticleListDisplaySettings = "ArticleListDisplaySettings";

        public const string RedirectProductLinkTo = "RedirectProductLinkTo";

        public const string LeadFormRegisterRequiredToLeadSubmit = "LeadFormRegisterRequiredToLeadSubmit";
        public const string LeadFormLeadSubmittedRedirectUrl = "LeadFormLeadSubmittedRedirectUrl";

        /// <summary>
        /// The declaration spans two lines; the constant is the single literal on the next line.
        /// </summary>
        public const string RelatedProductModuleProductSummaryLength =
            "RelatedProductModuleProductSummaryLength";

        public const string RelatedProductsDisplaySettings = "RelatedProductsDisplaySettings";

        public const string ArticleListCssClass = "ArticleListCssClass";
        public const string ArticleListShowReadMoreLink = "ArticleListShowReadMoreLink";

        public const string CategoryBrowserSelectedCategories = "CategoryBrowserSelectedCategories";

        public const string FeedbackEmailAddress = "FeedbackEmailAddress";

        public const string SearchResultNumberOfDatabaseResults = "SearchResultNumberOfDatabaseResults";
        public const string SearchResultNumberOfModuleResults = "SearchResultNumberOfModuleResults";
        public const string SearchResultGroupArticles = "SearchResultGroupArticles";
        public const string SearchResultArticleTypeList = "SearchResultArticleTypeList";

        /// <summary>
        /// The lead-form keys here are scattered through the class rather than grouped with the
        /// field keys above, so search by the LeadForm prefix to find all of them. Even that misses
        /// values like "EnableOverlayForm", whose value lacks the prefix.
        /// </summary>
        public const string LeadFormSendConfirmationEmail="LeadFormSendConfirmationEmail";
        public const string LeadFormModifyPageTitle = "LeadFormModifyPageTitle";
        public const string LoginRegisterModuleIsShowRegisterLink = "LoginRegisterModuleIsShowRegisterLink";
        public const string OasAdvertisementPosition = "OasAdvertisementPosition";

        public const string EnableArticleListOnDemandSorting = "EnableArticleListOnDemandSorting";
        public const string ArticleListSortingParameters = "ArticleListSortingParameters";

        public const string ArticleListGroupByItem = "ArticleListGroupByItem";

        public const string ArticleListDefaultSortByItem = "ArticleListDefaultSortByItem";

        public const string ArticleListHideWhenEmpty = "ArticleListHideWhenEmpty";
        /// <summary>
        /// This key carries no module prefix in either its field name or its value, unlike the
        /// HideWhenEmpty keys around it.
        /// </summary>
        public const string LoadDefaultArticlesWhenEmpty = "LoadDefaultArticlesWhenEmpty";

        public const string ArticleDetailHideWhenEmpty = "ArticleDetailHideWhenEmpty";
        public const string ArticleListOpenInNewWindow = "ArticleListOpenInNewWindow";
        public const string ArticleListIsAuthorsList = "ArticleListIsAuthorsList";
        public const string DisplayArticleGroupHeading = "DisplayArticleGroupHeading";

        public const string ArticleDetailShowUnpublishedArticles = "ArticleDetailShowUnpublishedArticles";

        public const string MatrixOtherVendorSectionMessage = "MatrixOtherVendorSectionMessage";

        public const string ExhibitionCategoryListCustomSorting = "ExhibitionCategoryListCustomSorting";
        public const string ExhibitionVendorListCustomSorting = "ExhibitionVendorListCustomSorting";

        public const string ArticleListCustomFilterParameters = "ArticleListCustomFilterParameters";
        public const string ArticleListCustomFilterByParameterValue = "ArticleListCustomFilterByParameterValue";

        /// <summary>
        /// The plural in "TypeIds" suggests several values held under one key. This class fixes
        /// only the key name; how the stored value is split is left to the code that reads it.
        /// </summary>
        public const string CampaignArchiveBulkEmailTypeIds = "CampaignArchiveBulkEmailTypeIds";
        public const string CampaignArchiveIsUserSpecific = "CampaignArchiveIsUserSpecific";

        public const string ProductListItemDetailPage = "ProductListItemDetailPage";

        public const string ProductListProductDescriptionLength = "ProductListProductDescriptionLength";

        public const string ProductListDisplaySettings = "ProductListDisplaySettings";
        public const string ProductListDisplayFeaturedProducts = "ProductListDisplayFeaturedProducts";
        public const string ProductListPageSize = "ProductListPageSize";
        public const string ProductListFeaturedProducts = "ProductListFeaturedProducts";
        public const string ProductListAutomaticFilter = "ProductListAutomaticFilter";
        public const string ProductListRank = "ProductListRank";
        public const string ProductListCategories = "ProductListCategories";
        public const string ProductListThumbnailImageSize = "ProductListThumbnailImageSize";
        public const string ProductListSortingParameters = "ProductListSortingParameters";
        public const string RelatedProductModulePageSize = "RelatedProductModulePageSize";
        public const string RelatedProductModuleImageSizeExtension = "RelatedProductModuleImageSizeExtension";
        public const string RequestInformationModuleImageSizeExtension = "RequestInformationModuleImageSizeExtension";
        public const string ContainerDisplayTitle = "ContainerDisplayTitle";
        public const string ContainerDisplayFirstModuleTitle = "ContainerDisplayFirstModuleTitle";
        /// <summary>
        /// Each module has its own truncate or length key, such as
        /// ProductDescriptionModuleTruncateLength here and RelatedProductModuleProductSummaryLength
        /// above. A change to one key never affects another module's value.
        /// </summary>
        public const string ProductDescriptionModuleTruncateLength = "ProductDescriptionModuleTruncateLength";



        public const string RequestInformationModuleDisplayButton="RequestInformationModuleDisplayButton";
        public const string RelatedProductModuleCompareItemCount="RelatedProductModuleCompareItemCount";
        public const string RelatedProductModuleHideWhenEmpty="RelatedProductModuleHideWhenEmpty";
        public const string ProductDescriptionModuleHideWhenEmpty = "ProductDescriptionModuleHideWhenEmpty";



        /// <summary>
        /// The field says Mode but the value says "ProductListFilteringMethod". Code that builds
        /// the key from the field name would miss the stored entry.
        /// </summary>
        public const string ProductListFilteringMode="ProductListFilteringMethod";

        public const string OfficeSetupLeadType="OfficeSetupLeadType";
        public const string OfficeSetupVendorListDisplayMode="OfficeSetupVendorListDisplayMode";
        public const string OfficeSetupLeadPageUrl="OfficeSetupLeadPageUrl";
        public const string OfficeSetupLeadSubmitButtonText="OfficeSetupLeadSubmitButtonText";

        public const string ProductListEnablePaging="ProductListEnablePaging";

        //Image Gallery
        public const string ProductAsImageGalleryFirstImage="ProductAsImageGalleryFirstImage";
        /// <summary>
        /// Field name and value match here, so the key is "ProductImageGalleryDisplayVendorImage".
        /// </summary>
        public const string ProductImageGalleryDisplayVendorImage = "ProductImageGalleryDisplayVendorImage";
        
        public const string RelatedProductModuleDisablePaging="RelatedProductModuleDisablePaging";

        public const string OtherRequestedProductEnableLimitation="OtherRequestedProductEnableLimitation";
        /// <summary>
        /// OtherRequestedProductLimit is a separate key from OtherRequestedProductEnableLimitation
        /// above. Reading the limit does not depend on the enable key anywhere in this class.
        /// </summary>
        public const string OtherRequestedProductLimit="OtherRequestedProductLimit";
        public const string OtherRequestedProductTitleDisplayLength="OtherRequestedProductTitleDisplayLength";
        
        public const string DirectoryEnableProductCount="DirectoryEnableProductCount";

        /// <summary>
        /// The value is "ContainerPersistSelecteItem", which differs from the field name at
        /// "Selecte". Code outside this class that writes the key out in full has to match the
        /// value, not the field name.
        /// </summary>
        public const string ContainerPersistSelectedItem="ContainerPersistSelecteItem";

        public const string ProfileUserFields="ProfileUserFields";

        public const string DirectoryCheckCategoryLevelOverrideProductCountDisplay="DirectoryCheckCategoryLevelOverrideProductCountDisplay";

        public const string CampaignArchivePageSize="CampaignArchivePageSize";

        public const string DisplayDeleteNewsletter="DisplayDeleteNewsletter";
        /// <summary>
        /// The value "DisplayDeleteOptin" has a lowercase i, while the field says OptIn. Under
        /// ordinal comparison "Optin" and "OptIn" differ, so a hand-built key must copy the value
        /// exactly.
        /// </summary>
        public const string DisplayDeleteOptIn="DisplayDeleteOptin";
        public const string DisplayDeleteTechnology="DisplayDeleteTechnology";

        public const string NewsletterPrerequisiteFieldId="NewsletterPrerequisiteFieldId";
        /// <summary>
        /// As above, the value "OptinPrerequisiteFieldId" lowercases the i that the field name
        /// capitalises. The Newsletter and Technology prerequisite keys beside it keep their
        /// casing.
        /// </summary>
        public const string OptInPrerequisiteFieldId="OptinPrerequisiteFieldId";
        public const string TechnologyPrerequisiteFieldId="TechnologyPrerequisiteFieldId";

        public const string CampaignArchiveEnableSorting="CampaignArchiveEnableSorting";
        public const string CampaignArchiveEnableFiltering="CampaignArchiveEnableFiltering";
        
        public const string DirectoryDisplaySubHomePrefix="DirectoryDisplaySubHomePrefix";
        public const string DirectoryChildCategoriesTwoColumns="DirectoryChildCategoriesTwoColumns";

        public const string DirectoryDefaultTitlePrefix="DirectoryDefaultTitlePrefix";

        public const string ProductListDisplaySubHomePrefix="ProductListDisplaySubHomePrefix";

        public const string ProductListDefaultTitlePrefix="ProductListDefaultTitlePrefix";

        public const string ArticleListDisplaySubHomePrefix="ArticleListDisplaySubHomePrefix";
        public const string ArticleListDefaultTitlePrefix="ArticleListDefaultTitlePrefix";


        //new for horizontal version of Contact Information Tab

        public const string DirectoryEnableSubHome = "DirectoryEnableSubHome";
        /// <summary>
        /// The SubHome keys capitalise H, while DirectorySubhomeDigestLength and
        /// DirectorySubhomeNormalView further down write "Subhome". These are separate keys, and
        /// matching is by exact string.
        /// </summary>
        public const string ProductListSubHomeFiltering="ProductListSubHomeFiltering";
        public const string ArticleListSubHomeFiltering="ArticleListSubHomeFiltering";
        /// <summary>
        /// There are four contact-information keys and four link keys below, one of each per vendor
        /// rank: Minimized, Standard, Featured and NoneRanked. Adding a rank means adding a
        /// constant to both groups, since no key covers all ranks.
        /// </summary>
        public const string ContactInformationOnlyForMinimizedVendors="ContactInformationOnlyForMinimizedVendors";
        public const string ContactInformationOnlyForStandardVendors="ContactInformationOnlyForStandardVendors";
        public const string ContactInformationOnlyForFeaturedVendors="ContactInformationOnlyForFeaturedVendors";
        public const string ContactInformationOnlyForNoneRankedVendors="ContactInformationOnlyForNoneRankedVendors";
        public const string EnableLinkForFeaturedVendors="EnableLinkForFeaturedVendors";
        public const string EnableLinkForStandardVendors="EnableLinkForStandardVendors";
        public const string EnableLinkForMinimizedVendors="EnableLinkForMinimizedVendors";
        public const string EnableLinkForNoneRankedVendors="EnableLinkForNoneRankedVendors";
        public const string VerticalMatrixFilterRelatedContentByArticleTypes="VerticalMatrixFilterRelatedContentByArticleTypes";
        public const string ContactInformationTabClickThroughTracking="ContactInformationTabClickThroughTracking";

        public const string DirectoryManualCategoryListing="DirectoryManualCategoryListing";


        /// <summary>
        /// The value writes "Subhome" with a lowercase h, unlike DirectoryEnableSubHome above. Both
        /// field and value agree here.
        /// </summary>
        public const string DirectorySubhomeDigestLength="DirectorySubhomeDigestLength";
        public const string DirectorySubhomeNormalView="DirectorySubhomeNormalView";

        public const string DirectoryHomeDescription="DirectoryHomeDescription";

        public const string AuthorProfileRedirectUrl = "AuthorProfileRedirectUrl";

        /// <summary>
        /// The field says RelatedArticleListTotalSlots, but the stored key is the shorter
        /// "RandomizedArticleListSlots". The product counterpart follows the same pattern with
        /// "RandomizedProductListSlots".
        /// </summary>
        public const string RandomizedRelatedArticleListTotalSlots = "RandomizedArticleListSlots";

        /// <summary>
        /// The value reads "RandomizedAssociatedArtcleSlots", which differs from the field name's
        /// "Article". The product version further down, "RandomizedAssociatedProductSlots", matches
        /// its field name exactly.
        /// </summary>
        public const string RandomizedAssociatedArticleSlots = "RandomizedAssociatedArtcleSlots";

        public const string RandomizedArticleListFixedListing = "RandomizedArticleListFixedListing";

        public const string RandomizedArticleListDisplaySettings = "RandomizedArticleListDisplaySettings";

        public const string RandomizedArticleListCssClass = "RandomizedArticleListCssClass";

        public const string RandomizedRelatedProductListTotalSlots = "RandomizedProductListSlots";

        public const string RandomizedAssociatedProductSlots = "RandomizedAssociatedProductSlots";

        public const string RandomizedProductListFixedListing = "RandomizedProductListFixedListing";

        public const string RandomizedProductListDisplaySettings = "RandomizedProductListDisplaySettings";

        public const string RandomizedProductListImageSize = "RandomizedProductListImageSize";

        public const string EnableRandomizedArticlesForProducts = "EnableRandomizedArticlesForProducts";

        public const string RandomizedProductListItemDetailPage = "RandomizedProductListItemDetailPage";

        public const string RandomizedProductListDescriptionLength = "RandomizedProductListDescriptionLength";

        /// <summary>
        /// The ElasticSearch keys parallel the SearchResult keys at the top, but none of their
        /// strings overlap. ElasticSearchNumberOfResults ends in the plural, while
        /// SearchResultNumberOfResult ends in the singular.
        /// </summary>
        public const string ElasticSearchResultContentType = "ElasticSearchResultContentType";
        public const string ElasticSearchNumberOfResults = "ElasticSearchNumberOfResults";
        public const string ElasticSearchTotalResults = "ElasticSearchTotalResults";
        public const string ElasticSearchGroupArticles = "ElasticSearchGroupArticles";
        public const string ElasticSearchArticleTypeList = "ElasticSearchArticleTypeList";

        public const string MatrixDisplayAllProductsAction = "MatrixDisplayAllProductsAction";
        public const string MatrixDisplayCategoryImage = "MatrixDisplayCategoryImage";

        public const string DisplaySubhomeParentArticles = "DisplaySubhomeParentArticles";

        public const string DisplayLoginRegisterPasswordReset = "DisplayLoginRegisterPasswordReset";

        public const string NumberOfSelectedProductsWithImagesInLeadForm = "NumberOfSelectedProductsWithImagesInLeadForm";

        public const string LeadFormSelectedProductsDisplaySettings = "LeadFormSelectedProductsDisplaySettings";

        public const string LeadFormSelectedProductsDescriptionLength = "LeadFormSelectedProductsDescriptionLength";

        public const string SpecializedSearchCategories = "SpecializedSearchCategories";

        public const string SpecializedSearchCategoryModuleDescription = "SpecializedSearchCategoryModuleDescription";
        /// <summary>
        /// Five PagingOnTop keys follow: one for the article list and four for forum lists. Each
        /// module's key is read independently, so no single key covers every list.
        /// </summary>
        public const string ArticleListPagingOnTop = "ArticleListPagingOnTop";
        public const string ForumThreadPagingOnTop = "ForumThreadPagingOnTop";
        public const string ForumPostListPagingOnTop = "ForumPostListPagingOnTop";
        public const string ForumRecentThreadPagingOnTop = "ForumRecentThreadPagingOnTop";
        public const string ForumUserProfilePagingOnTop = "ForumUserProfilePagingOnTop";

        public const string ArticleListViewMoreLinkText = "ArticleListViewMoreLinkText";
        public const string ArticleListViewMoreLink = "ArticleListViewMoreLink";

        public const string ArticleListFilterByTags = "ArticleListFilterByTags";

        public const string ArticleListFilteringTags = "ArticleListFilteringTags";

        public const string ArticleListFilterBySite = "ArticleListFilterBySite";

        public const string SelectedProductsTitle = "SelectedProductsTitle";

        public const string SearchPanelDisableLocalization = "SearchPanelDisableLocalization";
        public const string SearchPanelEnableProgressive = "SearchPanelEnableProgressive";
        public const string SearchPanelContentType = "SearchPanelContentType";

        public const string HorizontalMatrixThumbnailImageSize = "HorizontalMatrixThumbnailImageSize";

        public const string VendorContactInformationThumbnailImageSize = "VendorContactInformationThumbnailImageSize";

        public const string MatrixSearchCategoryDefaultMessage = "MatrixSearchCategoryDefaultMessage";
        public const string MatrixSearchCategoryNoResultsMessage = "MatrixSearchCategoryNoResultsMessage";
        
        /// <summary>
        /// Field and value agree letter for letter, including "Seach", so the constant and the
        /// stored key stay in step. A hand-typed "Search" spelling would not match.
        /// </summary>
        public const string RelatedProductModuleHideWhenNavigatedFromSeachCategory = "RelatedProductModuleHideWhenNavigatedFromSeachCategory";

        public const string LeadFormNewsletterOption = "LeadFormNewsletterOption";
        /// <summary>
        /// Both field and value write "Optin" with a lowercase i, unlike the "OptIn" field names
        /// above. For this key, name and value agree.
        /// </summary>
        public const string LeadFormOptinOption = "LeadFormOptinOption";

        public const string DirectoryDisplayCategoryImage = "DirectoryDisplayCategoryImage";
        public const string DirectoryDisplayCategoryShortName = "DirectoryDisplayCategoryShortName";

        public const string SortByArticlePublishedDate = "SortByArticlePublishedDate";

        public const string ContactInformationShowCountryNameForLocalOffice = "ContactInformationShowCountryNameForLocalOffice";

        public const string VendorDetailShowCountryNameForLocalOffice = "VendorDetailShowCountryNameForLocalOffice";

        public const string OfficeSetupThumbnailImageSize = "OfficeSetupThumbnailImageSize";
        public const string OfficeSetupShowVendorImage = "OfficeSetupShowVendorImage";
        public const string OfficeSetupShowVendorDescription = "OfficeSetupShowVendorDescription";
        public const string OfficeSetupVendorDescriptionLength = "OfficeSetupVendorDescriptionLength";

        public const string RelatedCategoryRelevancyDistance = "RelatedCategoryRelevancyDistance";

        public const string PasswordProtectedMessage = "PasswordProtectedMessage";
        public const string PasswordProtectedTitle = "PasswordProtectedTitle";
        public const string RandomizePoolSize = "RandomizePoolSize";
        public const string ProductDetailSpecificationPriceLabelText = "ProductDetailSpecificationPriceLabelText";
        public const string ProductDetailSpecificationPriceLabelHelpText = "ProductDetailSpecificationPriceLabelHelpText";
        /// <summary>
        /// This key holds a maximum count for the product list, and nothing in this class
        /// constrains its range.
        /// </summary>
        public const string ProductListMaxNumberOfProducts = "ProductListMaxNumberOfProducts";        


        /// <summary>
        /// Only the key is defined here; the class sets no default or permitted form for the value
        /// read under it.
        /// </summary>
        public const string ArticleDisqusCommentName = "ArticleDisqusCommentName";

        public const string FeedbackThankYouMessage = "FeedbackThankYouMessage";

        public const string FeedbackMessage = "FeedbackMessage";

        public const string ReviewListDisplaySetting = "ReviewListDisplaySetting";
        public const string ReviewListThumbnailSize = "ReviewListThumbnailSize";
        public const string ReviewListPageSize = "ReviewListPageSize";
        public const string ReviewListFilterByVendor = "ReviewListFilterByVendor";
        public const string ReviewListFilterByProduct = "ReviewListFilterByProduct";
        public const string VerticalMatrixDisplayRatings = "VerticalMatrixDisplayRatings";
        public const string ReviewListFilterByReviewType = "ReviewListFilterByReviewType";
        public const string ReviewListMaxNumber = "ReviewListMaxNumber";
        /// <summary>
        /// The field name ends in EmptyModule, but the key is "ProductRatingDisplayStatus". Only
        /// the value decides which entry is read.
        /// </summary>
        public const string ProductRatingDisplayEmptyModule = "ProductRatingDisplayStatus";
        public const string ProductRatingDisplayCitationCountLink = "ProductRatingDisplayCitationCountLink";
        public const string ReviewListSynopsisLength = "ReviewListSynopsisLength";
        public const string CustomWriteAReviewText = "CustomWriteAReviewText";
        public const string CustomBeTheFirstToWriteAReviewText = "CustomBeTheFirstToWriteAReviewText";
        public const string WriteAReviewLinkLocation = "WriteAReviewLinkLocation";
        /// <summary>
        /// DisplayCustomTitle has no module prefix, so its string is not tied to one module by its
        /// text.
        /// </summary>
        public const string DisplayCustomTitle = "DisplayCustomTitle";
        public const string DisplayInconsistentFixedGuidedBrowses = "DisplayInconsistentFixedGuidedBrowses";
        public const string DisplayTotalReviewsCount = "DisplayTotalReviewsCount";
        public const string VerticalMatrixEnableSortByName = "VerticalMatrixEnableSortByName";
        public const string VerticalMatrixEnableSortByVendor = "VerticalMatrixEnableSortByVendor";
        public const string VerticalMatrixEnableSortByPrice = "VerticalMatrixEnableSortByPrice";
        public const string VerticalMatrixDisableScriptingContribution = "VerticalMatrixDisableScriptingContribution";
        /// <summary>
        /// VerticalMatrixMaxProductsDisableScriptingContribution is a separate key from
        /// VerticalMatrixDisableScriptingContribution above. Neither constant refers to the other.
        /// </summary>
        public const string VerticalMatrixMaxProductsDisableScriptingContribution = "VerticalMatrixMaxProductsDisableScriptingContribution";
        public const string SearchCategoryParagraph = "SearchCategoryParagraph";
        public const string VerticalMatrixProductTitleDisplayLength = "VerticalMatrixProductTitleDisplayLength";

        public const string IncludeAccessCode = "IncludeAccessCode";
        public const string ArticleTemplateId = "ArticleTemplateId";

        public const string ArticleTypeId = "ArticleTypeId";

        public const string SharingContentType = "SharingContentType";
        public const string EnableGetCurrentUrl = "EnableGetCurrentUrl";

        public const string EnablePrint = "EnablePrint";

        public const string EnableComment = "EnableComment";

        public const string ShareViaEmail = "ShareViaEmail";

        /// <summary>
        /// The value writes "Linkedin" with a lowercase i. VendorDetailLinkedInText further down
        /// capitalises it, and the two casings are different strings under ordinal comparison.
        /// </summary>
        public const string ShareOnLinkedin = "ShareOnLinkedin";
        
        public const string ShareOnTwitter = "ShareOnTwitter";

        public const string ShareOnFacebook = "ShareOnFacebook";

        public const string LikeOnFacebook = "LikeOnFacebook";

        /// <summary>
        /// This constant is only the key name "FacebookAppId"; the id itself is stored elsewhere
        /// under this key.
        /// </summary>
        public const string FacebookAppId = "FacebookAppId";

        public const string ContentSharingText = "ContentSharingText";


        public const string LeadFormValidationMessageUserHasLogin = "LeadFormValidationMessageUserHasLogin";

        public const string SearchHeaderLinkText = "SearchHeaderLinkText";

        public const string NoSearchResultMessage = "NoSearchResultMessage";
        
        public const string RelatedProductModuleProductTitleLength = "RelatedProductModuleProductTitleLength";


        public const string EnableTopicSuggestion = "EnableTopicSuggestion";

        public const string IsAnalyticProviderContainer = "IsAnalyticProviderContainer";
        /// <summary>
        /// The value begins "NoOf", which differs from the "NumberOf" wording used in keys such as
        /// SearchResultNumberOfDatabaseResults. Copy the exact value when building the key by hand.
        /// </summary>
        public const string NoOfWebAnalyticEnabledArticles = "NoOfWebAnalyticEnabledArticles";

        //Vertical Article List Filtering
        public const string ArticleListDynamicFilterByVendor = "ArticleListDynamicFilterByVendor";
        /// <summary>
        /// The two dynamic-filter keys, by vendor and by category, are independent strings with no
        /// shared key.
        /// </summary>
        public const string ArticleListDynamicFilterByCategory = "ArticleListDynamicFilterByCategory";

        public const string ArticleListRecentArticles = "ArticleListRecentArticles";

        public const string ArticleListRecentArticlesFrom = "ArticleListRecentArticlesFrom";

        public const string ArticleTypeAssociatedCategoryListArticleTypes = "ArticleTypeAssociatedCategoryListArticleTypes";

        public const string ArticleTypeAssociatedCategoryListLandingPage = "ArticleTypeAssociatedCategoryListLandingPage";
        /// <summary>
        /// The ArticleTypeAssociatedCategoryList keys keep pager-on-top and pager-on-bottom as two
        /// separate keys. This differs from the article and forum lists above, which have a
        /// PagingOnTop key only.
        /// </summary>
        public const string ArticleTypeAssociatedCategoryListPageSize = "ArticleTypeAssociatedCategoryListPageSize";
        public const string ArticleTypeAssociatedCategoryListDisplayPagerOnTop = "ArticleTypeAssociatedCategoryListDisplayPagerOnTop";
        public const string ArticleTypeAssociatedCategoryListDisplayPagerOnBottom = "ArticleTypeAssociatedCategoryListDisplayPagerOnBottom";
        public const string ArticleTypeAssociatedCategoryListOpenLinkInNewWindow = "ArticleTypeAssociatedCategoryListOpenLinkInNewWindow";
        /// <summary>
        /// SchemaType has no module prefix in either field name or value.
        /// </summary>
        public const string SchemaType = "SchemaType";

        public const string DisplayAllVendorContactDetails = "DisplayAllVendorContactDetails";

        public const string VendorSearchNotifierMaxCount = "VendorSearchNotifierMaxCount";
        public const string VendorProductCategoryMaxCount = "VendorProductCategoryMaxCount";

        public const string DisplayProductCategories = "DisplayProductCategories";

        public const string LeadFormContentType = "LeadFormContentType";
        public const string LeadFormLeadType = "LeadFormLeadType";

        public const string IsTitleProviderContainer = "IsTitleProviderContainer";
        public const string ProductRowLevelClickThroughTrackingEnabled = "ProductRowLevelClickThroughTrackingEnabled";

        public const string DisplayAllProductCategories = "DisplayAllProductCategories";

        public const string EnableNoSearchPerformedMessage = "EnableNoSearchPerformedMessage";
        public const string NoSearchPerformedMessage = "NoSearchPerformedMessage";

        public const string VendorTopContentTitleTruncateLength = "VendorTopContentTitleTruncateLength";

        public const string LeadFormNumberOfProductsToShowInitially = "LeadFormNumberOfProductsToShowInitially";

        public const string VendorDetailFacebookText = "VendorDetailFacebookText";
        public const string VendorDetailTwitterText = "VendorDetailTwitterText";
        public const string VendorDetailLinkedInText = "VendorDetailLinkedInText";
        public const string VendorDetailYouTubeText = "VendorDetailYouTubeText";
        public const string VendorDetailGooglePlusText = "VendorDetailGooglePlusText";

        public const string AutoplayFirstVideo = "AutoplayFirstVideo";

        public const string FeaturedVendorsToDisplay = "FeaturedVendorsToDisplay";

        public const string FeaturedVendorsSummaryLength = "FeaturedVendorsSummaryLength";

        /// <summary>
        /// The value says "FeaturedVendorArticlePageSize", singular Article, while the keys below
        /// use "FeaturedVendorArticles". Code that builds these keys from a shared prefix would
        /// miss this one.
        /// </summary>
        public const string FeaturedVendorArticlePageSize = "FeaturedVendorArticlePageSize";
        public const string FeaturedVendorArticlesArticleTypes = "FeaturedVendorArticlesArticleTypes";
        public const string FeaturedVendorArticlesThumbnailImageSize = "FeaturedVendorArticlesThumbnailImageSize";
        public const string FeaturedVendorArticlesSynopsisLength = "FeaturedVendorArticlesSynopsisLength";
        public const string FeaturedVendorArticlesHideWhenEmpty = "FeaturedVendorArticlesHideWhenEmpty";
        public const string CitationsDuration = "CitationsDuration";
        public const string CitationsSortBy = "CitationsSortBy";
        public const string CitationsSortOrder = "CitationsSortOrder";
        /// <summary>
        /// The Citations keys split duration, sort field, sort order and page size into four
        /// separate entries; this class does not tie them together.
        /// </summary>
        public const string CitationsPageSize = "CitationsPageSize";
        public const string SelectedProductsSelectPrompt = "SelectedProductsSelectPrompt";

        public const string FeaturedVendorArticlesUseShortTitle = "FeaturedVendorArticlesUseShortTitle";

        public const string CustomFilterFilterType = "CustomFilterFilterType";

        public const string ForumTopicSynopsisLength = "ForumTopicSynopsisLength";        
        /// <summary>
        /// ProviderModule and ProviderCondition are generic key strings with no module prefix.
        /// </summary>
        public const string ProviderModule = "ProviderModule";
        public const string ProviderCondition = "ProviderCondition";

        #region Forum Modules

        /// <summary>
        /// The field and value both spell "Fourm", so they match each other. Every other key in
        /// this region starts with "Forum", so a search on that prefix misses this one.
        /// </summary>
        public const string FourmThreadListDisplaySettings = "FourmThreadListDisplaySettings";

        public const string ForumThreadListManualListing = "ForumThreadListManualListing";

        public const string ForumThreadListForumTopics = "ForumThreadListForumTopics";

        /// <summary>
        /// ForumThreadListThreadsPerPage and ForumThreadListMaxThreads below are separate keys.
        /// Nothing here requires the page size to stay within the maximum.
        /// </summary>
        public const string ForumThreadListThreadsPerPage = "ForumThreadListThreadsPerPage";

        public const string ForumThreadListMaxThreads = "ForumThreadListMaxThreads";

        public const string ForumThreadListEnablePaging = "ForumThreadListEnablePaging";

        public const string ForumThreadListTitleDisplayLength = "ForumThreadListTitleDisplayLength";

        public const string ForumThreadListHideWhenEmpty = "ForumThreadListHideWhenEmpty";

        public const string ForumThreadListOpenInNewWindow = "ForumThreadListOpenInNewWindow";

        public const string ForumThreadListDefaultSortingProperty = "ForumThreadListDefaultSortingProperty";

        /// <summary>
        /// Singular and plural keys sit side by side: DefaultSortingProperty above and
        /// SortingProperties here. They are distinct strings.
        /// </summary>
        public const string ForumThreadListSortingProperties = "ForumThreadListSortingProperties";
        #endregion

        public const string CategoryDescriptionDisplaySettings = "CategoryDescriptionDisplaySettings";
        public const string CategoryDescriptionModuleTruncateLength = "CategoryDescriptionModuleTruncateLength";

        #region Related Category Module

        /// <summary>
        /// RelatedCategoryMaxCount and RelatedChildCategoryMaxCount below are separate keys, one
        /// for each level. Nothing here relates one count to the other.
        /// </summary>
        public const string RelatedCategoryMaxCount = "RelatedCategoryMaxCount";
        public const string DisplayChildCategories = "DisplayChildCategories";
        public const string RelatedChildCategoryMaxCount = "RelatedChildCategoryMaxCount";
        public const string RelatedCategoryManualCategories = "RelatedCategoryManualCategories";
        public const string RelatedCategoryEnableRandomization = "RelatedCategoryEnableRandomization";
        public const string RelatedCategoryViewMoreLinkText = "RelatedCategoryViewMoreLinkText";
        public const string RelatedCategoryViewMoreLink = "RelatedCategoryViewMoreLink";
        public const string RelatedCategoryOpenInNewWindow = "RelatedCategoryOpenInNewWindow";

        #endregion

        //Exhibition Scorecard details
        public const string SelectedProductsEnableClearAllButton = "SelectedProductsEnableClearAllButton";
        

        
        /// <summary>
        /// Both field and value use this exact wording.
        /// </summary>
        public const string CreateRegisteredUserForAuthor = "CreateRegisteredUserForAuthor";

        public const string VerticalMatrixLoadNewMatrixMarkup = "VerticalMatrixLoadNewMatrixMarkup";

        /// <summary>
        /// LeadFormEnableOverlayForm stores "EnableOverlayForm" with no LeadForm prefix.
        /// OverlayPageType below has no prefix in either field or value.
        /// </summary>
        public const string LeadFormEnableOverlayForm = "EnableOverlayForm";
        public const string OverlayPageType = "OverlayPageType";

        public const string StickyHeaderContentType = "StickyHeaderContentType";
        public const string StickyHeaderBackToTopLinkText = "StickyHeaderBackToTopLinkText";
        public const string StickyHeaderImageThumbnailSize = "StickyHeaderImageThumbnailSize";

        //Use Request Information instead of Vendor Details
        public const string ProdcutSpecificationRedirectToVendorDetail = "ProdcutSpecificationRedirectToVendorDetail";

        //Move To Overlay Instead of Full Screen Request Information
        public const string ProdcutSpecificationOpenLeadFormPopup = "ProdcutSpecificationOpenLeadFormPopup";
        /// <summary>
        /// The sticky header and request information keys here are separate from
        /// ProdcutSpecificationOpenLeadFormPopup above and QuestionnaireOpenLeadFormPopup at the
        /// end. Each is its own string.
        /// </summary>
        public const string StickyHeaderOpenLeadFormPopup = "StickyHeaderOpenLeadFormPopup";
        public const string RequestInformationOpenLeadFormPopup = "RequestInformationOpenLeadFormPopup";

        public const string DirectoryCategoryImageSizes = "DirectoryCategoryImageSizes";

        public const string HideProductReviewsWhenEmpty = "HideProductReviewsWhenEmpty";

        public const string ShowReviewsForDisabledProducts = "ShowReviewsForDisabledProducts";

        public const string ElasticSearchResultImageSizes = "ElasticSearchResultImageSizes";
        public const string SearchHeaderDisplayCount = "SearchHeaderDisplayCount";
        public const string SearchHeaderSubHeading = "SearchHeaderSubHeading";
        public const string ElasticSearchDisplaySynopsis = "ElasticSearchDisplaySynopsis";
        public const string ElasticSearchSynopsisLength = "ElasticSearchSynopsisLength";
        /// <summary>
        /// The value writes "Readmore" with a lowercase m. ArticleListShowReadMoreLink above uses
        /// "ReadMore", so the casing differs between these keys.
        /// </summary>
        public const string ElasticSearchShowReadmoreLink = "ElasticSearchShowReadmoreLink";
        public const string ElasticSearchReadmoreText = "ElasticSearchReadmoreText";

        public const string ViewMoreFilterParameters = "ViewMoreFilterParameters";
        public const string EnableAppliedFilters = "EnableAppliedFilters";

        public const string AuthorProfileDescriptionMaxWords = "AuthorProfileDescriptionMaxWords";
        public const string AuthorProfileImageSize = "AuthorProfileImageSize";
        public const string AuthorProfileAuthorDisplaySettings = "AuthorProfileAuthorDisplaySettings";
        public const string DisplayElasticSearchItemContentType = "DisplayElasticSearchItemContentType";


        public const string ShowDefaultElasticSearchResultTitle = "ShowDefaultElasticSearchResultTitle";
        public const string ShowVerticalTabHeader = "ShowVerticalTabHeader";
        public const string SearchAutoComplete = "SearchAutoComplete";
        public const string DisplayElasticSearchArticleTypeNames = "DisplayElasticSearchArticleTypeNames";
        public const string TabContainerHeaderQuote = "TabContainerHeaderQuote";
        /// <summary>
        /// The field is SearchTruncationLength, but the value is "SearchHeaderTruncationLength". By
        /// value it sits with the SearchHeader keys rather than with its field name.
        /// </summary>
        public const string SearchTruncationLength = "SearchHeaderTruncationLength";

        #region Video List Module
        /// <summary>
        /// The VideoPLayList keys keep a capital L in both field name and value. A key built as
        /// "VideoPlayList..." would be a different string under ordinal comparison.
        /// </summary>
        public const string VideoPLayListEnableAutoPlay = "VideoPLayListEnableAutoPlay";
        public const string VideoPLayListAutoPlayTimeout = "VideoPLayListAutoPlayTimeout";
        public const string VideoPLayListAutoPlayText = "VideoPLayListAutoPlayText";
        public const string VideoPLayListVideoList = "VideoPLayListVideoList";
        public const string VideoPLayListPlayerId = "VideoPLayListPlayerId";
        #endregion

        #region Related Article Module
        public const string RelatedArticleModuleArticleTypes = "RelatedArticleModuleArticleTypes";
        public const string RelatedArticleThumbnailSize = "RelatedArticleThumbnailSize";
        /// <summary>
        /// This value uses the short prefix "Related" rather than "RelatedArticle" like the other
        /// keys in this region. Search for it by its exact string.
        /// </summary>
        public const string RelatedShowPublishedOnly = "RelatedShowPublishedOnly";
        public const string RelatedArticleModuleSearchOptions = "RelatedArticleModuleSearchOptions";
        public const string RelatedArticleNumberOfArticles = "RelatedArticleNumberOfArticles";
        public const string RelatedArticleShowSynopsis = "RelatedArticleShowSynopsis";
        public const string RelatedArticleSynopsisLength = "RelatedArticleSynopsisLength";
        public const string RelatedArticleFirstPageText = "RelatedArticleFirstPageText";
        public const string RelatedArticlePostbackText = "RelatedArticlePostbackText";
        public const string RelatedArticleSubmitButtonTextNewUser = "RelatedArticleSubmitButtonTextNewUser";
        public const string RelatedArticleSubmitButtonTextOldUser = "RelatedArticleSubmitButtonTextOldUser";
        public const string RelatedArticleShowArticleTypeName = "RelatedArticleShowArticleTypeName";
        public const string RelatedArticleCustomProperty = "RelatedArticleCustomProperty";
        #endregion

        public const string EnableWebAnalyticsForSpecificModule = "EnableWebAnalyticsForSpecificModule";
        /// <summary>
        /// The plural "Urls" points to several values under one key; this class does not define how
        /// they are separated.
        /// </summary>
        public const string ProductTrackingAllowedUrls = "ProductTrackingAllowedUrls";
        public const string ReviewListPrioritizeThumbnail = "ReviewListPrioritizeThumbnail";

        #region Elastic Search
        /// <summary>
        /// The two ElasticSearch display keys here are separate from the ElasticSearch keys listed
        /// earlier. Each is looked up by its own exact value.
        /// </summary>
        public const string ElasticSearchDisplayArticleSections = "ElasticSearchDisplayArticleSections";
        public const string ElasticSearchDisplayProductVendors = "ElasticSearchDisplayProductVendors";
        #endregion

        public const string ElasticSearchShowReviewRatings = "ElasticSearchShowReviewRatings";
        public const string ElasticSearchRatingsPropertyName = "ElasticSearchRatingsPropertyName";
        /// <summary>
        /// Another OpenLeadFormPopup key that matches its field name. Keys added after this line go
        /// inside the class's closing brace like every member above.
        /// </summary>
        public const string QuestionnaireOpenLeadFormPopup = "QuestionnaireOpenLeadFormPopup";
    }
}
