/*
 * Gathers an article with its sections, rating properties, all custom properties, string pairs for
 * section resources and associated content into one serializable bundle. All five collections are
 * readonly, created when the object is built and exposed only through getters. Callers therefore
 * fill the existing instances and can never swap them. Only the article itself can be reassigned.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ArticleInformation
    {
        private readonly ArticleCustomPropertyCollection _articleRatingCustomPropertyCollection = new ArticleCustomPropertyCollection();
        private readonly ArticleCustomPropertyCollection _allArticleCustomPropertyCollection = new ArticleCustomPropertyCollection();
        private readonly ArticleSectionCollection _articleSectionCollection = new ArticleSectionCollection();
        /// <summary>
        /// Each pair holds two untyped strings, and nothing here gives either element a meaning.
        /// Producers and readers of the list must agree on the order within each pair.
        /// </summary>
        private readonly List<Tuple<string, string>> _articleMappingSectionResources = new List<Tuple<string, string>>();
        private readonly ContentToContentCollection _associatedContentCollection = new ContentToContentCollection();

        public Article Article { get; set; }
        public ArticleSectionCollection Sections { get { return _articleSectionCollection; } }
        public ArticleCustomPropertyCollection ArticleRatingReviewRatings { get { return _articleRatingCustomPropertyCollection; } }
        public ArticleCustomPropertyCollection ArticleCustomProperties { get { return _allArticleCustomPropertyCollection; } }
        public List<Tuple<string, string>> ArticleMappingSectionResources { get { return _articleMappingSectionResources; } }
        public ContentToContentCollection AssociatedContents { get { return _associatedContentCollection; } }
    }
}
