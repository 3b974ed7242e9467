/*
 * Groups one Product entity with collections of its related entities, shaped like ProductSyncDto
 * but holding entity types instead of sync DTOs. It has no reader method and is filled by whatever
 * code assigns its properties.
 */
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Data.Entities.Settings;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    public class ProductRestoreEntityDto
    {
        /// <summary>
        /// The single product record; each collection below holds rows related to it.
        /// </summary>
        public Product Product { get; set; }
        public IEnumerable<Citation> Citation { get; set; }
        public IEnumerable<Model> Model { get; set; }
        public IEnumerable<ProductCompressionGroupToProduct> ProductCompressionGroupToProduct { get; set; }
        public IEnumerable<ProductDisplayStatus> ProductDisplayStatus { get; set; }
        public IEnumerable<ProductMultimediaItem> ProductMultimediaItem { get; set; }
        public IEnumerable<ProductMultimediaItemSetting> ProductMultimediaItemSetting { get; set; }
        public IEnumerable<ProductParameter> ProductParameter { get; set; }
        /// <summary>
        /// ProductToCategory holds ProductCategory entities, and ProductToUrl, ProductToVendor and
        /// ProductToVendorToPrice likewise hold ProductUrl, ProductVendor and ProductVendorPrice.
        /// The property names follow ProductSyncDto rather than the entity types.
        /// </summary>
        public IEnumerable<ProductCategory> ProductToCategory { get; set; }
        public IEnumerable<ProductToProduct> ProductToProduct { get; set; }
        public IEnumerable<ProductUrl> ProductToUrl { get; set; }
        public IEnumerable<ProductVendor> ProductToVendor { get; set; }
        public IEnumerable<ProductVendorPrice> ProductToVendorToPrice { get; set; }
        public IEnumerable<ActionUrl> ActionUrl { get; set; }
        public IEnumerable<FixedUrl> FixedUrl { get; set; }
        public IEnumerable<FixedUrlSetting> FixedUrlSetting { get; set; }
        public IEnumerable<LegacyFixedUrl> LegacyFixedUrl { get; set; }
        public IEnumerable<Specification> Specification { get; set; }
        public IEnumerable<ProductSearchOption> ProductToSearchOption { get; set; }
        public IEnumerable<ContentToContent> ContentToContent { get; set; }
        public IEnumerable<ContentToContentSetting> ContentToContentSetting { get; set; }
        public IEnumerable<ActionContent> ActionContent { get; set; }
        public IEnumerable<ContentLocation> ContentLocation { get; set; }
    }
}
