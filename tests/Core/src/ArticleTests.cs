/*
 * Takes one article through ArticleService from creation to copy: it is saved with one custom
 * property, read back, given the sections of template article 6000, and then cloned. Each step
 * reads back through the service what the previous one wrote, so the order matters: the clone is
 * checked for a copied section only because the template was applied first.
 */
using System;
using System.Linq;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Managing articles through ArticleService, against the article type "Guides" (6000) and its template article
    /// (6000) of the seed.
    /// </summary>
    public class ArticleTests
    {
        [Fact]
        public void AnArticleIsSavedTemplatedAndClonedWithItsSectionsAndProperties()
        {
            var articleService = ServiceFactory.CreateService<ArticleService>();
            var information = new ArticleInformation
            {
                Article = new Article { SiteId = 1, TypeId = 6000, Title = "Choosing a centrifuge", Summary = "Speed, rotor, volume.",
                                        DatePublished = new DateTime(2026, 3, 1), Published = true, Enabled = true }
            };
            information.ArticleCustomProperties.Add(new ArticleCustomProperty { CustomPropertyId = 6000, CustomPropertyValue = "Beginner", Enabled = true });
            // The save writes the new article's Id back into information.Article, which the next
            // line relies on.
            articleService.SaveArticleInformation(information, null);
            int articleId = information.Article.Id;

            Article saved = articleService.GetArticle(articleId);
            Assert.Equal("Choosing a centrifuge", saved.Title);
            // A fresh save marks the article's search content as modified.
            Assert.True(saved.SearchContentModified);
            ArticleCustomProperty property = articleService.GetArticleCustomProperties(articleId).Single();
            // Only the value was set on the property; its name Difficulty is read back from the
            // seed's definition of custom property 6000.
            Assert.Equal(new[] { "Difficulty", "Beginner" }, new[] { property.CustomPropertyName, property.CustomPropertyValue });

            // The template's section and its text resource are copied, each pointing back to its template row.
            articleService.ApplyArticleTemplate(articleId, 6000, false);
            // Single fails if the template gives more or fewer than one section.
            ArticleSection section = articleService.GetArticleSections(articleId).Single();
            Assert.Equal(6000, section.TemplateSectionId);
            ResourceInformation text = articleService.GetArticleResourceInformation(section.Id).Single();
            Assert.Equal(6000, text.ArticleResource.TemplateArticleResourceId);
            Assert.Equal("Write the overview here.", text.ArticleResourceAttributeCollection.Single(a => a.ArticleResourceAttributeName == "Text").ArticleResourceAttributeValue);

            Article clone = articleService.CloneArticle(articleId, 6000);
            // The clone is a new article; its title gets the suffix clone, and its custom property
            // and section are copied with it.
            Assert.NotEqual(articleId, clone.Id);
            Assert.Equal("Choosing a centrifuge clone", articleService.GetArticle(clone.Id).Title);
            Assert.Equal("Beginner", articleService.GetArticleCustomProperties(clone.Id).Single().CustomPropertyValue);
            ArticleSection clonedSection = articleService.GetArticleSections(clone.Id).Single();
            Assert.Equal(6000, clonedSection.TemplateSectionId);
            // The section is copied as a new row that still points at the same template section.
            Assert.NotEqual(section.Id, clonedSection.Id);
            Assert.Single(articleService.GetArticleResourceInformation(clonedSection.Id));
        }
    }
}
