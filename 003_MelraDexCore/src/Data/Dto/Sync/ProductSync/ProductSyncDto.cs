using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Dto.Sync.Common;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.Sync.ProductSync
{
    /// <summary>
    /// A product with all its related records, filled from one multi-result-set reader: the product
    /// rows first, then each child set in a fixed order.
    /// </summary>
    public class ProductSyncDto : ISyncDto
    {
        public IEnumerable<CitationSyncDto> Citation { get; set; }
        public IEnumerable<ModelSyncDto> Model { get; set; }
        public IEnumerable<ProductCompressionGroupToProductSyncDto> ProductCompressionGroupToProduct { get; set; }
        public IEnumerable<ProductDisplayStatusSyncDto> ProductDisplayStatus { get; set; }
        public IEnumerable<ProductMultimediaItemSyncDto> ProductMultimediaItem { get; set; }
        public IEnumerable<ProductMultimediaItemSettingSyncDto> ProductMultimediaItemSetting { get; set; }
        public IEnumerable<ProductParameterSyncDto> ProductParameter { get; set; }
        public IEnumerable<ProductToCategorySyncDto> ProductToCategory { get; set; }
        public IEnumerable<ProductToProductSyncDto> ProductToProduct { get; set; }
        public IEnumerable<ProductToUrlSyncDto> ProductToUrl { get; set; }
        public IEnumerable<ProductToVendorSyncDto> ProductToVendor { get; set; }
        public IEnumerable<ProductToVendorToPriceSyncDto> ProductToVendorToPrice { get; set; }
        public IEnumerable<ActionUrlSyncDto> ActionUrl { get; set; }
        public IEnumerable<FixedUrlSyncDto> FixedUrl { get; set; }
        public IEnumerable<FixedUrlSettingsSyncDto> FixedUrlSetting { get; set; }
        public IEnumerable<LegacyFixedUrlSyncDto> LegacyFixedUrl { get; set; }
        public IEnumerable<SpecificationSyncDto> Specification { get; set; }
        public IEnumerable<ProductToSearchOptionSyncDto> ProductToSearchOption { get; set; }
        public IEnumerable<ContentToContentSyncDto> ContentToContent { get; set; }
        public IEnumerable<ContentToContentSettingSyncDto> ContentToContentSetting { get; set; }
        public IEnumerable<ActionContentSyncDto> ActionContent { get; set; }
        public IEnumerable<ContentLocationSyncDto> ContentLocation { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public int ProductId { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public int SiteId { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public string ProductName { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public long Rank { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public bool HasImage { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public string CatalogNumber { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public bool Enabled { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public DateTime? Created { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public ProductType ProductType { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public Status Status { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public bool HasModel { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public bool HasRelated { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public long Flag1 { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public long Flag2 { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public long Flag3 { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public long Flag4 { get; set; }
        
        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public long Completeness { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public double SearchRank { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public bool SearchContentModified { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public bool Hidden { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public long BusinessValue { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public bool IgnoreInRapid { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public bool ShowInMatrix { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public bool ShowDetailPage { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public long DefaultRank { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public double DefaultSearchRank { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public int? ParentProductId { get; set; }

        /// <summary> Gets or sets the field value. </summary>
        ///
        /// <value> The field value. </value>
        public int? LegacyContentId{ get; set; }

        /// <summary> Populate entity from reader. </summary>
        ///
        /// <param name="reader"> The reader. </param>
        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            // Reads every row of the first result set and overwrites the same properties each
            // time, so when several rows come back, the last one wins. With no rows, the scalar
            // properties keep their defaults.
            while (reader.Read())
            {
                ProductId = reader.GetInt32("product_id");
                Enabled = reader.GetBoolean("enabled");
                Created = reader.GetDateTime("created");
                SiteId = reader.GetInt32("site_id");
                // The column name here is written with a capital N, unlike the other snake-case
                // names; a lookup that depends on case needs that exact spelling.
                ProductName = reader.GetString("product_Name");
                // Rank, Completeness, BusinessValue and DefaultRank are long properties read
                // through GetInt32, so the columns are expected to fit in 32 bits and are widened
                // on assignment.
                Rank = reader.GetInt32("rank");
                HasImage = reader.GetBoolean("has_image");
                CatalogNumber = reader.GetNullableString("catalog_number");
                ProductType = (ProductType) reader.GetInt32("product_type");
                Status = (Status) reader.GetInt32("status");
                HasRelated = reader.GetBoolean("has_related");
                HasModel = reader.GetBoolean("has_model");
                Completeness = reader.GetInt32("completeness");
                Flag1 = reader.GetInt64("flag1");
                Flag2 = reader.GetInt64("flag2");
                Flag3 = reader.GetInt64("flag3");
                Flag4 = reader.GetInt64("flag4");
                SearchRank = reader.GetDouble("search_rank");
                SearchContentModified = reader.GetBoolean("search_content_modified");
                Hidden = reader.GetBoolean("hidden");
                BusinessValue = reader.GetInt32("business_value");
                IgnoreInRapid = reader.GetBoolean("ignore_in_rapid");
                ShowInMatrix = reader.GetBoolean("show_in_matrix");
                ShowDetailPage = reader.GetBoolean("show_detail_page");
                DefaultRank = reader.GetInt32("default_rank");
                DefaultSearchRank = reader.GetDouble("default_search_rank");
                // Parent product and legacy content are nullable, so products without them keep
                // null rather than zero.
                ParentProductId = reader.GetNullableInt32("parent_product_id");
                LegacyContentId = reader.GetNullableInt32("legacy_content_id");
            }

            // Each call moves to the next result set, so this order must match the order in which
            // the query returns the sets. Swapping two lines makes each one read the other's
            // columns. When the sets run out early, the later lists come back empty.
            Citation = SyncDTOFactory.ProcessChildEntities<CitationSyncDto>(reader);
            Model = SyncDTOFactory.ProcessChildEntities<ModelSyncDto>(reader);
            ProductCompressionGroupToProduct = SyncDTOFactory.ProcessChildEntities<ProductCompressionGroupToProductSyncDto>(reader);
            ProductDisplayStatus = SyncDTOFactory.ProcessChildEntities<ProductDisplayStatusSyncDto>(reader);
            ProductMultimediaItem = SyncDTOFactory.ProcessChildEntities<ProductMultimediaItemSyncDto>(reader);
            ProductMultimediaItemSetting = SyncDTOFactory.ProcessChildEntities<ProductMultimediaItemSettingSyncDto>(reader);
            ProductParameter = SyncDTOFactory.ProcessChildEntities<ProductParameterSyncDto>(reader);
            ProductToCategory = SyncDTOFactory.ProcessChildEntities<ProductToCategorySyncDto>(reader);
            ProductToProduct = SyncDTOFactory.ProcessChildEntities<ProductToProductSyncDto>(reader);
            ProductToUrl = SyncDTOFactory.ProcessChildEntities<ProductToUrlSyncDto>(reader);
            ProductToVendor = SyncDTOFactory.ProcessChildEntities<ProductToVendorSyncDto>(reader);
            ProductToVendorToPrice = SyncDTOFactory.ProcessChildEntities<ProductToVendorToPriceSyncDto>(reader);
            ActionUrl = SyncDTOFactory.ProcessChildEntities<ActionUrlSyncDto>(reader);
            FixedUrl = SyncDTOFactory.ProcessChildEntities<FixedUrlSyncDto>(reader);
            FixedUrlSetting = SyncDTOFactory.ProcessChildEntities<FixedUrlSettingsSyncDto>(reader);
            LegacyFixedUrl = SyncDTOFactory.ProcessChildEntities<LegacyFixedUrlSyncDto>(reader);
            Specification = SyncDTOFactory.ProcessChildEntities<SpecificationSyncDto>(reader);
            ProductToSearchOption = SyncDTOFactory.ProcessChildEntities<ProductToSearchOptionSyncDto>(reader);
            ContentToContent = SyncDTOFactory.ProcessChildEntities<ContentToContentSyncDto>(reader);
            ContentToContentSetting = SyncDTOFactory.ProcessChildEntities<ContentToContentSettingSyncDto>(reader);
            ActionContent = SyncDTOFactory.ProcessChildEntities<ActionContentSyncDto>(reader);
            ContentLocation = SyncDTOFactory.ProcessChildEntities<ContentLocationSyncDto>(reader);
        }
    }
}
