/*
 * Groups one Article entity with collections of its related entity sets, from custom properties,
 * sections and resources to exhibitions, URLs and content links, so a restore can pass them around
 * as one object. It has no logic of its own, and each property is a plain settable reference that
 * stays null until a caller assigns it.
 */
namespace MelraDex.Core.Data.Dto.Sync.ArticleSync
{
    using System.Collections.Generic;

    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Entities.Settings;

    public class ArticleRestoreEntityDto
    {
        public Article Article { get; set; }
        /// <summary>
        /// Each property is named in the singular after its entity type even though it holds a
        /// sequence; a new entity set is added as another IEnumerable of that type.
        /// </summary>
        public IEnumerable<ArticleCustomProperty> ArticleCustomProperty { get; set; }
        public IEnumerable<ArticleParameter> ArticleParameter { get; set; }
        public IEnumerable<ArticleRating> ArticleRating { get; set; }
        public IEnumerable<ArticleAuthor> ArticleAuthor { get; set; }
        public IEnumerable<ContentLocation> ContentLocation { get; set; }
        public IEnumerable<ArticleSection> ArticleSection { get; set; }
        public IEnumerable<ArticleResource> ArticleResource { get; set; }
        public IEnumerable<ArticleResourceAttribute> ArticleResourceAttribute { get; set; }
        public IEnumerable<ArticleComment> ArticleComment { get; set; }
        public IEnumerable<Exhibition> Exhibition { get; set; }
        public IEnumerable<ExhibitionCategory> ExhibitionCategory { get; set; }
        public IEnumerable<ExhibitionCategoryToExhibitionVendor> ExhibitionCategoryToExhibitionVendor { get; set; }
        public IEnumerable<ExhibitionVendor> ExhibitionVendor { get; set; }
        public IEnumerable<ExhibitionVendorSpecial> ExhibitionVendorSpecial { get; set; }
        public IEnumerable<FixedUrl> FixedUrl { get; set; }
        public IEnumerable<FixedUrlSetting> FixedUrlSetting { get; set; }
        public IEnumerable<LegacyFixedUrl> LegacyFixedUrl { get; set; }
        public IEnumerable<ContentToContent> ContentToContent { get; set; }
        public IEnumerable<ContentToContentSetting> ContentToContentSetting { get; set; }
        public IEnumerable<ArticleSectionParameter> ArticleSectionParameter { get; set; }
    }
}
