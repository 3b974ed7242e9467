/*
 * Two tests against site data that only they use: one saves a leaf category with its branch and a
 * parameter through CategoryService and reads each part back, the other attaches two tags to
 * article 6001 and checks that resetting the taxonomy of site 6000 removes them. The cache is
 * cleared after the reset so the later reads are not answered from entries cached before it.
 */
using System.Linq;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Services;
using Xunit;

namespace MelraDex.Tests
{
    /// <summary>
    /// Categories, sub-homes, tags and the taxonomy, through CategoryService, TagService and TaxonomyService, under the
    /// seed's category 6000 and site id 6000 (which no other test uses).
    /// </summary>
    public class CategoryTests
    {
        [Fact]
        public void ACategoryIsSavedUnderItsParentWithItsParameterAndTheEnabledSubHomesAreListed()
        {
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            var category = new Category { SiteId = 1, Name = "Centrifuges", Type = CategoryType.Leaf, MatrixType = MatrixType.MatrixA, Enabled = true };
            var branch = new CategoryBranch { BranchType = CategoryBranchType.BranchToCategoryLeaf, DisplayName = "Centrifuges", Enabled = true };
            var parameters = new CategoryParameterCollection { new CategoryParameter { ParameterType = ParameterType.CategoryColumnBased, ParameterValue = "True", Enabled = true } };
            // The first argument, 6000, is the parent: the save fills the new category's Id into
            // category and both ids into branch, as checked below.
            categoryService.SaveCategoryInformation(6000, category, branch, null, parameters, null, null);

            Category saved = categoryService.GetById(category.Id);
            Assert.Equal(new object[] { "Centrifuges", CategoryType.Leaf, MatrixType.MatrixA }, new object[] { saved.Name, saved.Type, saved.MatrixType });
            Assert.Equal(new[] { 6000, category.Id }, new[] { branch.CategoryId, branch.SubcategoryId });
            Assert.Equal("True", categoryService.GetCategoryParameter(category.Id, ParameterType.CategoryColumnBased).ParameterValue);
            // A parameter type never saved for the category reads back as null.
            Assert.Null(categoryService.GetCategoryParameter(category.Id, ParameterType.CategoryCategoryLevelLeads));

            // The new category belongs to site 1, so the sub-home list of site 6000 holds only the
            // seed's bench.
            Assert.Equal(new[] { "bench" }, categoryService.GetEnabledSubHomesBySiteId(6000).Select(s => s.Name).ToArray());
        }

        [Fact]
        public void TagsAreSavedWithTheirContentReadBackAndResetWithTheTaxonomy()
        {
            var tagService = ServiceFactory.CreateService<TagService>();
            var information = new TagInformation { Content = new ContentTag { SiteId = 6000, ContentType = ContentType.Article, ContentId = 6001, Enabled = true } };
            information.Tags.Add(new Tag { TagName = "centrifuge", Enabled = true });
            information.Tags.Add(new Tag { TagName = "rotor", Enabled = true });
            // Saves the content tag and both tags together and writes the content tag's Id back
            // into information.Content.
            tagService.AddTagInformation(information);

            TagInformation read = tagService.GetTagInformation(ContentType.Article, 6001);
            Assert.Equal(information.Content.Id, read.Content.Id);
            // The tags come back in the order they were added.
            Assert.Equal(new[] { "centrifuge", "rotor" }, read.Tags.Select(t => t.TagName).ToArray());

            ServiceFactory.CreateService<TaxonomyService>().ResetTaxonomy(6000);
            MelraDex.Caching.Cache.Instance.Clear();
            Assert.Null(tagService.GetContentTag(ContentType.Article, 6001));
            Assert.Empty(tagService.GetTags(information.Content.Id));
        }
    }
}
