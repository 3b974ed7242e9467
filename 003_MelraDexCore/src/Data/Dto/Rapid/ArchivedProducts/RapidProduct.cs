/*
 * Gathers one product snapshot into a single object: the product's own columns plus one list per
 * related table, such as citations, models, vendors with prices, URLs, specifications and content
 * links. Child rows link through their own key fields, for example
 * ProductToVendorToPrice.ProductToVendorId to a ProductToVendor row and
 * ContentToContentSetting.ContentToContentId to a ContentToContent row. RapidProductUpdatesDto
 * carries one instance as UpdatedProduct, and every child type here, like the product, inherits
 * ProductStatus from BaseRapidDto.
 */
using System;
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    public class RapidProduct : BaseRapidDto
    {
        /// <summary>
        /// Each list is a settable property with no initializer, so it stays null until assigned;
        /// code walking these lists should expect null as well as empty.
        /// </summary>
        public List<Citation> Citation { get; set; }
        public List<Model> Model { get; set; }
        public List<ProductCompressionGroupToProduct> ProductCompressionGroupToProduct { get; set; }
        public List<ProductDisplayStatus> ProductDisplayStatus { get; set; }
        public List<ProductMultimediaItem> ProductMultimediaItem { get; set; }
        public List<ProductMultimediaItemSetting> ProductMultimediaItemSetting { get; set; }
        public List<ProductParameter> ProductParameter { get; set; }
        public List<ProductToCategoryRapidModel> ProductToCategory { get; set; }
        public List<ProductToProduct> ProductToProduct { get; set; }
        public List<ActionContent> ActionContent { get; set; }
        public List<ContentLocationRapidModel> ContentLocation { get; set; }
        public List<ProductToUrl> ProductToUrl { get; set; }
        public List<ProductToVendor> ProductToVendor { get; set; }
        public List<ProductToVendorToPrice> ProductToVendorToPrice { get; set; }
        public List<ActionUrlModel> ActionUrl { get; set; }
        public List<FixedUrlModel> FixedUrl { get; set; }
        public List<FixedUrlSettings> FixedUrlSetting { get; set; }
        public List<LegacyFixedUrlModel> LegacyFixedUrl { get; set; }
        public List<SpecificationModel> Specification { get; set; }
        public List<ProductToSearchOption> ProductToSearchOption { get; set; }
        public List<ContentToContent> ContentToContent { get; set; }
        public List<ContentToContentSetting> ContentToContentSetting { get; set; }
        /// <summary>
        /// The product row's own columns begin here; list rows such as Model or Citation hold a
        /// ProductId field that links back to this value.
        /// </summary>
        public int ProductId { get; set; }
        public int VendorId { get; set; }
        public int SiteId { get; set; }
        public string ProductName { get; set; }
        public int Rank { get; set; }
        public bool HasImage { get; set; }
        public string CatalogNumber { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Created { get; set; }
        public int ProductType { get; set; }
        public int Status { get; set; }
        public bool HasModel { get; set; }
        public bool HasRelated { get; set; }
        public long Flag1 { get; set; }
        public long Flag2 { get; set; }
        public long Flag3 { get; set; }
        public long Flag4 { get; set; }
        public long Completeness { get; set; }
        public double SearchRank { get; set; }
        public bool SearchContentModified { get; set; }
        public bool Hidden { get; set; }
        public int BusinessValue { get; set; }
        public bool IgnoreInRapid { get; set; }
        public bool ShowInMatrix { get; set; }
        public bool ShowDetailPage { get; set; }
        public int DefaultRank { get; set; }
        public double DefaultSearchRank { get; set; }
        /// <summary>
        /// Nullable, so a product with no parent or no legacy content holds null here rather than
        /// zero.
        /// </summary>
        public int? ParentProductId { get; set; }
        public int? LegacyContentId { get; set; }
        public bool IsArchived { get; set; }
        public string HashKey { get; set; }
    }
}
