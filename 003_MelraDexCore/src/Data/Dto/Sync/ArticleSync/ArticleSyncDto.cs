/*
 * Loads one article and its related records from a single NullableDataReader into a sync object.
 * PopulateEntityFromReader first walks the current rows to fill the article's scalar columns. It
 * then hands the same reader to SyncDTOFactory.ProcessChildEntities once per child type, in a
 * fixed sequence, and stores each returned sequence in the matching collection property. Because
 * the calls share one reader, the sequence of these calls decides which child type is read when,
 * not the order in which the properties are declared. The class is not declared as ISyncDto,
 * unlike the child types it holds.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Dto.Sync.Common;

namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    public class ArticleSyncDto
    {
        /// <summary>
        /// Child collections, each filled by SyncDTOFactory.ProcessChildEntities for its element
        /// type; they stay null until PopulateEntityFromReader has run.
        /// </summary>
        public IEnumerable<ArticleCustomPropertySyncDto> ArticleCustomProperty { get; set; }
        public IEnumerable<ArticleParameterSyncDto> ArticleParameter { get; set; }
        public IEnumerable<ArticleRatingSyncDto> ArticleRating { get; set; }
        public IEnumerable<ArticleToAuthorSyncDto> ArticleToAuthor { get; set; }
        public IEnumerable<ArticleToVendorSyncDto> ArticleToVendor { get; set; }
        public IEnumerable<CategoryToArticleBranchSyncDto> CategoryToArticleBranch { get; set; }
        public IEnumerable<ProductToArticleSyncDto> ProductToArticle { get; set; }
        public IEnumerable<ContentLocationSyncDto> ContentLocation { get; set; }
        public IEnumerable<VendorToArticleSyncDto> VendorToArticle { get; set; }
        public IEnumerable<ArticleSectionSyncDto> ArticleSection { get; set; }
        public IEnumerable<ArticleResourceSyncDto> ArticleResource { get; set; }
        public IEnumerable<ArticleResourceAttributeSyncDto> ArticleResourceAttribute { get; set; }
        public IEnumerable<ArticleCommentSyncDto> ArticleComment { get; set; }
        public IEnumerable<ExhibitionSyncDto> Exhibition { get; set; }
        public IEnumerable<ExhibitionCategorySyncDto> ExhibitionCategory { get; set; }
        public IEnumerable<ExhibitionCategoryExhibitionVendorSyncDto> ExhibitionCategoryExhibitionVendor { get; set; }
        public IEnumerable<ExhibitionVendorSyncDto> ExhibitionVendor { get; set; }
        public IEnumerable<ExhibitionVendorSpecialSyncDto> ExhibitionVendorSpecial { get; set; }
        public IEnumerable<FixedUrlSyncDto> FixedUrl { get; set; }
        public IEnumerable<FixedUrlSettingsSyncDto> FixedUrlSetting { get; set; }
        public IEnumerable<LegacyFixedUrlSyncDto> LegacyFixedUrl { get; set; }
        public IEnumerable<ContentToContentSyncDto> ContentToContent { get; set; }
        public IEnumerable<ContentToContentSettingSyncDto> ContentToContentSetting { get; set; }
        public IEnumerable<ArticleSectionParameterSyncDto> ArticleSectionParameter { get; set; }

        /// <summary>
        /// Scalar article columns, set only inside the row loop of PopulateEntityFromReader; if
        /// that loop reads no rows they keep their defaults (0, null, false).
        /// </summary>
        public int ArticleId { get; set; }
        public int ArticleTypeId { get; set; }
        public int SiteId { get; set; }
        public string ArticleTitle { get; set; }
        public string ArticleSummary { get; set; }
        public bool Enabled { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public string ArticleShortTitle { get; set; }
        public string ArticleSubTitle { get; set; }
        public bool IsArticleTemplate { get; set; }
        public bool IsExternal { get; set; }
        /// <summary>
        /// Declared as long but filled with GetInt32, so a value loaded here always fits in the
        /// 32-bit range.
        /// </summary>
        public long FeaturedIdentifier { get; set; }
        public string ThumbnailImageCode { get; set; }
        public DateTime? DatePublished { get; set; }
        public bool IsTemplate { get; set; }
        public bool OpenNewWindow { get; set; }
        /// <summary>
        /// The four flag columns are the only scalars this class reads with GetInt64.
        /// </summary>
        public long Flag1 { get; set; }
        public long Flag2 { get; set; }
        public long Flag3 { get; set; }
        public long Flag4 { get; set; }
        public bool Published { get; set; }
        public bool SearchContentModified { get; set; }
        public bool Deleted { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int? ExternalUrlId { get; set; }
        public int? ArticleTemplateId { get; set; }
        public bool ExcludeFromSearch { get; set; }
        public int? LegacyContentId { get; set; }
        public bool Archived { get; set; }

        /// <summary>
        /// Expects the reader to be positioned before the article rows, since the loop calls Read
        /// before touching any column; the loop runs to completion before the first child call is
        /// made.
        /// </summary>
        public void PopulateEntityFromReader(NullableDataReader reader)
        {
            // Each row overwrites every scalar property, so with several rows the values of the
            // last one remain, and with none nothing is assigned. Example: rows for article 5 and
            // then article 7 leave ArticleId at 7.
            while (reader.Read())
            {
                ArticleId = reader.GetInt32("article_id");
                ArticleTypeId = reader.GetInt32("article_type_id");
                SiteId = reader.GetInt32("site_id");
                ArticleTitle = reader.GetString("article_title");
                ArticleSummary = reader.GetString("article_summary");
                Enabled = reader.GetBoolean("enabled");
                Modified = reader.GetDateTime("modified");
                Created = reader.GetDateTime("created");
                ArticleShortTitle = reader.GetString("article_short_title");
                IsArticleTemplate = reader.GetBoolean("is_article_template");
                IsExternal = reader.GetBoolean("is_external");
                FeaturedIdentifier = reader.GetInt32("featured_identifier");
                ThumbnailImageCode = reader.GetString("thumbnail_image_code");
                DatePublished = reader.GetDateTime("date_published");
                // ExternalUrlId, ArticleTemplateId and LegacyContentId are read with
                // GetNullableInt32, and StartDate and EndDate with GetNullableDateTime, while
                // Modified, Created and DatePublished are read with GetDateTime.
                ExternalUrlId = reader.GetNullableInt32("external_url_id");
                IsTemplate = reader.GetBoolean("is_template");
                ArticleTemplateId = reader.GetNullableInt32("article_template_id");
                OpenNewWindow = reader.GetBoolean("open_new_window");
                EndDate = reader.GetNullableDateTime("end_date");
                Flag1 = reader.GetInt64("flag1");
                Flag2 = reader.GetInt64("flag2");
                Flag3 = reader.GetInt64("flag3");
                Flag4 = reader.GetInt64("flag4");
                Published = reader.GetBoolean("published");
                StartDate = reader.GetNullableDateTime("start_date");
                LegacyContentId = reader.GetNullableInt32("legacy_content_id");
                SearchContentModified = reader.GetBoolean("search_content_modified");
                Deleted = reader.GetBoolean("deleted");
                ArticleSubTitle = reader.GetString("article_sub_title");
                ExcludeFromSearch = reader.GetBoolean("exclude_from_search");
                Archived = reader.GetBoolean("archived");
            }

            // Each call gets the same reader once the previous call has returned, so whatever
            // position one call leaves the reader in is where the next call starts.
            ArticleCustomProperty = SyncDTOFactory.ProcessChildEntities<ArticleCustomPropertySyncDto>(reader);
            ArticleParameter = SyncDTOFactory.ProcessChildEntities<ArticleParameterSyncDto>(reader);
            ArticleRating = SyncDTOFactory.ProcessChildEntities<ArticleRatingSyncDto>(reader);
            ArticleToAuthor = SyncDTOFactory.ProcessChildEntities<ArticleToAuthorSyncDto>(reader);
            ArticleToVendor = SyncDTOFactory.ProcessChildEntities<ArticleToVendorSyncDto>(reader);
            CategoryToArticleBranch = SyncDTOFactory.ProcessChildEntities<CategoryToArticleBranchSyncDto>(reader);
            ProductToArticle = SyncDTOFactory.ProcessChildEntities<ProductToArticleSyncDto>(reader);
            ContentLocation = SyncDTOFactory.ProcessChildEntities<ContentLocationSyncDto>(reader);
            VendorToArticle = SyncDTOFactory.ProcessChildEntities<VendorToArticleSyncDto>(reader);
            ArticleSection = SyncDTOFactory.ProcessChildEntities<ArticleSectionSyncDto>(reader);
            ArticleResource = SyncDTOFactory.ProcessChildEntities<ArticleResourceSyncDto>(reader);
            ArticleResourceAttribute = SyncDTOFactory.ProcessChildEntities<ArticleResourceAttributeSyncDto>(reader);
            // ArticleSectionParameter is read here, right after ArticleResourceAttribute, although
            // its property is declared last.
            ArticleSectionParameter = SyncDTOFactory.ProcessChildEntities<ArticleSectionParameterSyncDto>(reader);
            ArticleComment = SyncDTOFactory.ProcessChildEntities<ArticleCommentSyncDto>(reader);
            // The five exhibition collections are read in the sequence exhibition, vendor, vendor
            // special, category, then category-to-vendor link.
            Exhibition = SyncDTOFactory.ProcessChildEntities<ExhibitionSyncDto>(reader);
            ExhibitionVendor = SyncDTOFactory.ProcessChildEntities<ExhibitionVendorSyncDto>(reader);
            ExhibitionVendorSpecial = SyncDTOFactory.ProcessChildEntities<ExhibitionVendorSpecialSyncDto>(reader);
            ExhibitionCategory = SyncDTOFactory.ProcessChildEntities<ExhibitionCategorySyncDto>(reader);
            ExhibitionCategoryExhibitionVendor = SyncDTOFactory.ProcessChildEntities<ExhibitionCategoryExhibitionVendorSyncDto>(reader);
            // The URL types are read as FixedUrl, LegacyFixedUrl, then FixedUrlSetting, which
            // differs from their declaration order.
            FixedUrl = SyncDTOFactory.ProcessChildEntities<FixedUrlSyncDto>(reader);
            LegacyFixedUrl = SyncDTOFactory.ProcessChildEntities<LegacyFixedUrlSyncDto>(reader);
            FixedUrlSetting = SyncDTOFactory.ProcessChildEntities<FixedUrlSettingsSyncDto>(reader);
            ContentToContent = SyncDTOFactory.ProcessChildEntities<ContentToContentSyncDto>(reader);
            ContentToContentSetting = SyncDTOFactory.ProcessChildEntities<ContentToContentSettingSyncDto>(reader);
        }
    }
}
