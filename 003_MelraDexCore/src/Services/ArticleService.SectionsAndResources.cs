/*
 * Converts between stored article sections, resources, settings and attribute rows and the web DTO
 * article model, in both directions. Reading starts at SetBasicSectionData, which applies template
 * settings, copies section fields and turns each top-level stored resource into a typed DTO
 * through SetSectionResource. Text resources pull in their own child resources and disabled-type
 * settings. Saving starts at SaveArticleConfigurationEntity, which inside one transaction first
 * deletes sections and resources the incoming article no longer contains, then writes every
 * section, resource and reflected resource property in list order. Every data access goes through
 * a DAO created from DaoFactory where it is used.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services.Interfaces;
using MelraDex.Core.Web.Dto.Articles;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Transactions;

namespace MelraDex.Core.Services
{
    public partial class ArticleService : ServiceBase, IArticleService
    {
        /// <summary>
        /// Applies a section's stored settings to the DTO section. A boolean setting is true only
        /// when the stored text is exactly "True" (ordinal, case-sensitive), so "true" or "1" give
        /// false. Names with no case here are ignored. If the collection holds the same name twice,
        /// the later row wins, because each case simply assigns.
        /// </summary>
        private void PopulateArticleSectionSettingsFromTemplate(int templateSectionId, Section section)
        {
            ArticleSectionSettingCollection sectionSettings = GetArticleSectionSettings(templateSectionId);

            foreach (var sectionSetting in sectionSettings)
            {
                switch (sectionSetting.ArticleSectionSettingName)
                {
                    case "EnableResourceReordering":
                        section.EnableResourceReordering = (sectionSetting.ArticleSectionSettingValue == "True");
                        break;
                    case "Locked":
                        section.Locked = (sectionSetting.ArticleSectionSettingValue == "True");
                        break;
                    case "DisabledResourceTypes":
                        // Replaces the section's list outright rather than adding to it, unlike
                        // the resource-level counterpart below, which appends.
                        section.DisabledResourceTypes = ArticleSectionSettingHelper.GetDisabledResourceList(sectionSetting.ArticleSectionSettingValue);
                        break;
                    case "EnableChangeCssClass":
                        section.EnableChangeCssClass = (sectionSetting.ArticleSectionSettingValue == "True");
                        break;
                    case "IsTitleOptional":
                        section.IsTitleOptional = (sectionSetting.ArticleSectionSettingValue == "True");
                        break;
                }
            }
        }

        /// <summary>
        /// Creates a new DAO on each call. Callers pass either the id of a template section or the
        /// section's own id when the section is itself a template.
        /// </summary>
        private ArticleSectionSettingCollection GetArticleSectionSettings(
            int templateSectionId)
        {
            var entity = DaoFactory.CreateDao<IArticleSectionSettingDao>();
            return entity.GetArticleSectionSettings(templateSectionId);
        }

        private void SaveArticleSectionSettings(
            ArticleSectionSetting sectionSetting)
        {
            var entity = DaoFactory.CreateDao<IArticleSectionSettingDao>();
            entity.Save(sectionSetting);
        }

        /// <summary>
        /// Reads the disabled child resource types for a text resource. Only a
        /// "DisabledResourceType" row with a non-empty value is used. That value holds
        /// pipe-separated integers: for example, "3|x|7" adds 3 and 7 and skips "x" because
        /// TryParse fails. Values are appended with Add, so the list keeps whatever it already
        /// held.
        /// </summary>
        private void PopulateArticleResourceSettingsFromTemplate(int templateResourceId, TextResource resource)
        {
            ArticleResourceSettingsCollection resourceSettings = GetArticleResourceSettings(templateResourceId);

            foreach (ArticleResourceSettings resourceSetting in resourceSettings)
            {
                if (resourceSetting.ArticleResourceSetting == "DisabledResourceType" && string.IsNullOrEmpty(resourceSetting.ArticleResourceSettingValue) == false)
                {
                    foreach (string typeOfRecourceAsString in resourceSetting.ArticleResourceSettingValue.Split('|'))
                    {
                        int typeOfRecourse;
                        if (int.TryParse(typeOfRecourceAsString, out typeOfRecourse))
                        {
                            resource.DisabledResourceTypes.Add(typeOfRecourse);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same lookup serves both reading and SaveArticleResourceTemplateSetting, which
        /// rewrites the rows it returns.
        /// </summary>
        private ArticleResourceSettingsCollection GetArticleResourceSettings(
            int resourceId)
        {
            var entity = DaoFactory.CreateDao<IArticleResourceSettingDao>();
            return entity.GetArticleResourceSettings(resourceId);
        }

        private void SaveArticleResourceSettings(
            ArticleResourceSettings setting)
        {
            var entity = DaoFactory.CreateDao<IArticleResourceSettingDao>();
            entity.Save(setting);
        }

        /// <summary>
        /// Returns the settings the DAO holds for the given article template id.
        /// </summary>
        public ArticleSettingCollection GetArticleSettings(int articleTemplateId)
        {
            var entity = DaoFactory.CreateDao<IArticleSettingDao>();
            return entity.GetArticleSettings(articleTemplateId);
        }

        /// <summary>
        /// Fills a DTO section from a stored section row. Settings are applied in two passes: first
        /// those of the section's template, then, if the section is itself a template, its own. Its
        /// own values therefore overwrite matching template values. The field copies follow, and
        /// the section's resources are built last.
        /// </summary>
        public void SetBasicSectionData(ArticleSection articleSection, Section section)
        {
            // TemplateSectionId is nullable, and a null compares as not greater than zero.
            // Sections without a template skip this pass, so .Value below is never read on null.
            if (articleSection.TemplateSectionId > 0)
            {
                PopulateArticleSectionSettingsFromTemplate(articleSection.TemplateSectionId.Value, section);
            }
            if (articleSection.IsTemplateSection)
            {
                PopulateArticleSectionSettingsFromTemplate(articleSection.Id, section);
            }
            section.Id = articleSection.Id;
            section.IsPopup = articleSection.IsPopup;
            section.CssClass = articleSection.CssClass;
            section.IsTemplateSection = articleSection.IsTemplateSection;

            // PageNumber maps to Page and SectionTitle to Title; SaveArticleConfigurationEntity
            // maps them back the same way.
            section.Page = articleSection.PageNumber;
            section.PreviewImageCode = articleSection.PreviewImageCode;
            section.PreviewImageTitle = articleSection.PreviewImageTitle;
            section.SortOrder = articleSection.SortOrder;
            section.Title = articleSection.SectionTitle;
            section.TemplateSectionId = articleSection.TemplateSectionId;
            section.ToggleSection = articleSection.ToggleSection;
            section.ToggleText = articleSection.ToggleText;
            section.SectionName = articleSection.SectionName;
            section.HideWhenEmpty = articleSection.HideWhenEmpty;

            // A null or empty result leaves section.Resources as it was.
            ResourceInformationCollection resourceInformation = GetArticleResourceInformation(articleSection.Id);
            if (resourceInformation != null && resourceInformation.Count > 0)
            {
                foreach (ResourceInformation sectionResource in resourceInformation)
                {
                    // Only top-level resources are attached here. A null ParentArticleResourceId
                    // also passes, because null > 0 is false. Children of text resources are
                    // loaded by GetTextResource instead, so attaching them here as well would add
                    // them both to the section and to their text parent.
                    if (!(sectionResource.ArticleResource.ParentArticleResourceId > 0))
                    {
                        SetSectionResource(section, sectionResource);
                    }
                }
            }
        }

        /// <summary>
        /// Sends one stored resource to its type-specific builder and appends the result, keeping
        /// the stored order. A type with no case here is dropped without error, so it never appears
        /// in the section's Resources.
        /// </summary>
        private void SetSectionResource(Section section, ResourceInformation sectionResource)
        {
            switch (sectionResource.ArticleResource.ArticleResourceType)
            {
                case ResourceType.Link:
                    LinkResource resourceLink = GetLinkResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceLink);
                    break;
                case ResourceType.Image:
                    ImageResource resourceImage = GetImageResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceImage);
                    break;
                case ResourceType.Video:
                    VideoResource resourceVideo = GetVideoResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceVideo);
                    break;
                case ResourceType.FlashFile:
                    FlashResource resourceFlash = GetFlashResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceFlash);
                    break;
                case ResourceType.EmbeddedCode:
                    EmbeddedCodeResource resourceEmbedded = GetEmbededCodeResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceEmbedded);
                    break;
                case ResourceType.LeadForm:
                    LeadFormResource resourceWhitePaper = GetLeadFormResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceWhitePaper);
                    break;
                case ResourceType.RelatedCategory:
                    RelatedCategoryResource resourceRelatedCategory = GetRelatedCategoryResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceRelatedCategory);
                    break;
                case ResourceType.RelatedProduct:
                    RelatedProductsResource resourceRelatedProduct = GetRelatedProductsResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceRelatedProduct);
                    break;
                case ResourceType.Text:
                    TextResource resourceText = GetTextResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceText);
                    break;
                case ResourceType.Metadata:
                    MetadataResource resourceMetadata = GetMetaDataResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceMetadata);
                    break;
                case ResourceType.ArticleTools:
                    ArticleToolsResource resourceTools = GetArticleToolsResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceTools);
                    break;
                case ResourceType.ExhibitionVendorSpecial:
                    // This builder receives only the resource row; the stored attributes for this
                    // type are not passed to it.
                    ExhibitionVendorSpecialResource resourceEventSpecial = GetExhibitionVendorSpecialResource(sectionResource.ArticleResource);
                    section.Resources.Add(resourceEventSpecial);
                    break;
                case ResourceType.Advertisement:
                    AdvertisementResource resourceTemplateIncludeArticle = GetAdvertisementResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceTemplateIncludeArticle);
                    break;
                case ResourceType.ArticleList:
                    ArticleListResource resourceArticleList = GetArticleListResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceArticleList);
                    break;
                case ResourceType.HorizontalMatrix:
                    HorizontalMatrixResource horizontalMatrix = GetHorizontalMatrixResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(horizontalMatrix);
                    break;
                case ResourceType.RelatedVendor:
                    RelatedVendorResource resourceRelatedVendor = GetRelatedVendorResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(resourceRelatedVendor);
                    break;
                case ResourceType.MultimediaGallery:
                    MultimediaGalleryResource newMultimediaGalleryResource = GetMultimediaGalleryesource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(newMultimediaGalleryResource);
                    break;
                case ResourceType.Rating:
                    RatingResource rattingResource = GetArticleRatingResource(sectionResource.ArticleResource, sectionResource.ArticleResourceAttributeCollection);
                    section.Resources.Add(rattingResource);
                    break;
            }
        }

        /// <summary>
        /// Builds a related-vendor DTO. DisplayVendorLogo keeps its default unless the attribute
        /// lookup returns a non-empty string. Convert.ToBoolean accepts "True" or "False" in any
        /// letter case, which matches the bool text that SaveResource stores. Any other text makes
        /// it throw FormatException.
        /// </summary>
        private RelatedVendorResource GetRelatedVendorResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            RelatedVendorResource newRelatedVendorResource = new RelatedVendorResource();

            PopulateCommonResourceData(newRelatedVendorResource, resource);

            string displayVendorLogo = GetAttributeValue(resourceAttributes, "DisplayVendorLogo", null);
            if (!string.IsNullOrEmpty(displayVendorLogo))
            {
                newRelatedVendorResource.DisplayVendorLogo = Convert.ToBoolean(displayVendorLogo, CultureInfo.InvariantCulture);
            }

            return newRelatedVendorResource;
        }


        /// <summary>
        /// Builds a text DTO and its nested resources. Disabled child types come from the template
        /// resource's settings when TemplateArticleResourceId is set, and otherwise from the
        /// resource's own id. Child rows are then fetched by the new DTO's Id, so that Id must
        /// already be set by the time the children are loaded.
        /// </summary>
        private TextResource GetTextResource(ArticleResource resource, ArticleResourceAttributeCollection resourceAttributes)
        {
            TextResource newTextResource = new TextResource();

            PopulateCommonResourceData(newTextResource, resource);

            newTextResource.Text = GetAttributeValue(resourceAttributes, "Text", null);
            if (resource.TemplateArticleResourceId > 0)
            {
                // The check above already excludes null and zero, so the conversion to int only
                // sees a positive value.
                PopulateArticleResourceSettingsFromTemplate(Convert.ToInt32(resource.TemplateArticleResourceId, CultureInfo.InvariantCulture), newTextResource);
            }
            else
            {
                PopulateArticleResourceSettingsFromTemplate(resource.Id, newTextResource);
            }

            // Only Link, Image, Video, FlashFile and EmbeddedCode children are kept; other child
            // types are skipped without error.
            foreach (ResourceInformation textResource in GetArticleResourceInformationByParentResourceId(newTextResource.Id))
            {
                switch (textResource.ArticleResource.ArticleResourceType)
                {
                    case ResourceType.Link:
                        LinkResource resourceLink = GetLinkResource(textResource.ArticleResource, textResource.ArticleResourceAttributeCollection);
                        newTextResource.Resources.Add(resourceLink);
                        break;
                    case ResourceType.Image:
                        ImageResource resourceImage = GetImageResource(textResource.ArticleResource, textResource.ArticleResourceAttributeCollection);
                        newTextResource.Resources.Add(resourceImage);
                        break;
                    case ResourceType.Video:
                        VideoResource resourceVideo = GetVideoResource(textResource.ArticleResource, textResource.ArticleResourceAttributeCollection);
                        newTextResource.Resources.Add(resourceVideo);
                        break;
                    case ResourceType.FlashFile:
                        FlashResource resourceFlash = GetFlashResource(textResource.ArticleResource, textResource.ArticleResourceAttributeCollection);
                        newTextResource.Resources.Add(resourceFlash);
                        break;
                    case ResourceType.EmbeddedCode:
                        EmbeddedCodeResource resourceEmbedded = GetEmbededCodeResource(textResource.ArticleResource, textResource.ArticleResourceAttributeCollection);
                        newTextResource.Resources.Add(resourceEmbedded);
                        break;
                }
            }

            return newTextResource;
        }

        /// <summary>
        /// Collects every child resource of a parent together with its attributes, running one
        /// attribute query per child. Children keep the order in which the resource DAO returns
        /// them.
        /// </summary>
        private ResourceInformationCollection GetArticleResourceInformationByParentResourceId(int parentResourceId)
        {
            ArticleResourceCollection sectionResources = DaoFactory.CreateDao<IArticleResourceDao>().GetArticleResourceByParentResourceId(parentResourceId);
            IArticleResourceAttributeDao articleResourceAttributeDao = DaoFactory.CreateDao<IArticleResourceAttributeDao>();

            ResourceInformationCollection results = new ResourceInformationCollection();

            foreach (ArticleResource resource in sectionResources)
            {
                // This empty collection is replaced by the DAO result on the next line; only that
                // result is copied into the new ResourceInformation.
                ArticleResourceAttributeCollection resourceAttributes = new ArticleResourceAttributeCollection();
                resourceAttributes = articleResourceAttributeDao.GetResourceAttribute(resource.Id);
                ResourceInformation newResourceInformation = new ResourceInformation();
                newResourceInformation.ArticleResource = resource;
                // AddRange copies the rows into the collection the ResourceInformation already
                // holds, so that collection must exist after construction.
                newResourceInformation.ArticleResourceAttributeCollection.AddRange(resourceAttributes);
                results.Add(newResourceInformation);
            }

            return results;
        }

        /// <summary>
        /// Deletes stored rows that the incoming article no longer has, so the save that follows
        /// only inserts or updates. It compares the stored configuration with the DTO at two
        /// levels: first sections and top-level resources, then text-resource children through
        /// DeleteTextResource. A resource that moved to another section is kept, because membership
        /// is checked against every incoming section, not only its old one. Attribute rows are
        /// always deleted before the resource row they belong to.
        /// </summary>
        private void DeleteRemovedSectionsAndResources(Web.Dto.Articles.Article article)
        {
            // Indexes every already-persisted top-level resource across all incoming sections; an
            // Id of 0 marks a resource not yet saved. Dictionary.Add throws ArgumentException if
            // two incoming resources share an id.
            Dictionary<int, Resource> resourcesInEntity = new Dictionary<int, Resource>();

            //Populate resource collection from the entity.
            foreach (Section section in article.Sections)
            {
                foreach (Resource resource in section.Resources)
                {
                    if (resource.Id > 0)
                    {
                        resourcesInEntity.Add(resource.Id, resource);
                    }
                }
            }

            // Stored state is read through GetArticleConfigurationEntity before any save in this
            // transaction. SingleOrDefault throws if two incoming sections share an id.
            foreach (Section sectionInDatabase in GetArticleConfigurationEntity(article.Id).Sections)
            {
                Section sectionInEntity = article.Sections.SingleOrDefault(section => section.Id == sectionInDatabase.Id);
                // The section was removed. Each of its stored resources is either deleted with its
                // children or, if it now sits in another incoming section, kept and pruned. The
                // section row is deleted last, after its resources.
                if (sectionInEntity == null)
                {
                    IArticleResourceDao articleResourceDao = DaoFactory.CreateDao<IArticleResourceDao>();
                    IArticleResourceAttributeDao articleResourceAttributeDao = DaoFactory.CreateDao<IArticleResourceAttributeDao>();
                    foreach (Resource resourceInDatabase in sectionInDatabase.Resources)
                    {
                        // Children of a text resource are deleted with it when it is gone; if it
                        // moved to a surviving section, only the children it no longer lists go.
                        if (resourceInDatabase.ResourceType == ResourceType.Text && !resourcesInEntity.ContainsKey(resourceInDatabase.Id))
                        {
                            foreach (Resource textResourceInDatabase in ((TextResource)resourceInDatabase).Resources)
                            {
                                articleResourceAttributeDao.DeleteByResourceId(textResourceInDatabase.Id);
                                articleResourceDao.DeleteById(textResourceInDatabase.Id);
                            }
                        }
                        // The top-level resource is listed nowhere in the article, so its
                        // attributes and then its row are deleted.
                        if (!resourcesInEntity.ContainsKey(resourceInDatabase.Id))
                        {
                            articleResourceAttributeDao.DeleteByResourceId(resourceInDatabase.Id);
                            articleResourceDao.DeleteById(resourceInDatabase.Id);
                        }
                        else
                        {
                            // The resource moved to another section. It is kept and only its
                            // removed text children are deleted; SaveResource later writes its new
                            // ArticleSectionId.
                            DeleteTextResource(resourcesInEntity[resourceInDatabase.Id], resourceInDatabase);
                        }
                    }

                    DaoFactory.CreateDao<IArticleSectionDao>().DeleteById(sectionInDatabase.Id);
                }
                else
                {
                    // The section survives. Each stored resource is compared first with this
                    // section and then with the whole article.
                    foreach (Resource resourceInDatabase in sectionInDatabase.Resources)
                    {
                        Resource resourceInEntity = sectionInEntity.Resources.SingleOrDefault(resource => resource.Id == resourceInDatabase.Id);
                        if (resourceInEntity == null)
                        {
                            IArticleResourceDao articleResourceDao = DaoFactory.CreateDao<IArticleResourceDao>();
                            IArticleResourceAttributeDao articleResourceAttributeDao = DaoFactory.CreateDao<IArticleResourceAttributeDao>();
                            // The resource is gone from the whole article. A text resource's
                            // children are deleted before the resource itself, and each row's
                            // attributes go before the row.
                            if (!resourcesInEntity.ContainsKey(resourceInDatabase.Id))
                            {
                                if (resourceInDatabase.ResourceType == ResourceType.Text)
                                {
                                    foreach (Resource textResourceInDatabase in ((TextResource)resourceInDatabase).Resources)
                                    {
                                        articleResourceAttributeDao.DeleteByResourceId(textResourceInDatabase.Id);
                                        articleResourceDao.DeleteById(textResourceInDatabase.Id);
                                    }
                                }
                                articleResourceAttributeDao.DeleteByResourceId(resourceInDatabase.Id);
                                articleResourceDao.DeleteById(resourceInDatabase.Id);
                            }
                            else
                            {
                                DeleteTextResource(resourcesInEntity[resourceInDatabase.Id], resourceInDatabase);
                            }
                        }
                        else
                        {
                            // The resource is still in this section, so only the text children
                            // removed in the DTO are deleted.
                            DeleteTextResource(resourceInEntity, resourceInDatabase);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes only children, never the text resource itself. When the incoming resource is
        /// text, each stored child whose id is absent from the incoming child list is deleted,
        /// attributes first. Non-text resources are left as they are. The stored resource is cast
        /// to TextResource, so the stored and incoming resources with the same id are expected to
        /// share that type.
        /// </summary>
        private void DeleteTextResource(Resource resourceInEntity, Resource resourceInDatabase)
        {
            IArticleResourceDao articleResourceDao = DaoFactory.CreateDao<IArticleResourceDao>();
            IArticleResourceAttributeDao articleResourceAttributeDao = DaoFactory.CreateDao<IArticleResourceAttributeDao>();
            if (resourceInEntity.ResourceType == ResourceType.Text)
            {
                TextResource textResourceInDatabase = (TextResource)resourceInDatabase;
                TextResource textResourceInEntity = (TextResource)resourceInEntity;
                foreach (Resource resourceInTextResourceInDatabase in textResourceInDatabase.Resources)
                {
                    // ReSharper disable ReplaceWithSingleCallToSingleOrDefault
                    Resource resourceInTextResourceInEntity = textResourceInEntity.Resources.SingleOrDefault(resource => resource.Id == resourceInTextResourceInDatabase.Id);
                    // ReSharper restore ReplaceWithSingleCallToSingleOrDefault
                    if (resourceInTextResourceInEntity == null)
                    {
                        articleResourceAttributeDao.DeleteByResourceId(resourceInTextResourceInDatabase.Id);
                        articleResourceDao.DeleteById(resourceInTextResourceInDatabase.Id);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the whole DTO article inside one TransactionScope: deletions first, then each
        /// section with its resources. If anything throws before Complete, disposing the scope
        /// rolls back the work of connections enlisted in it. Sections are renumbered 1, 2, 3 and
        /// so on by list position, so the DTO's section.SortOrder is not used and the list order is
        /// what gets stored.
        /// </summary>
        public void SaveArticleConfigurationEntity(Web.Dto.Articles.Article article)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                // Runs first, so it compares the DTO with the configuration as it was stored
                // before this save.
                DeleteRemovedSectionsAndResources(article);

                int sortOrder = 1;
                foreach (Section section in article.Sections)
                {
                    ArticleSection articleSection = new ArticleSection();

                    articleSection.ArticleId = article.Id;

                    articleSection.Id = section.Id;
                    articleSection.PageNumber = section.Page;
                    articleSection.SectionTitle = section.Title;
                    articleSection.SortOrder = sortOrder;
                    articleSection.IsPopup = section.IsPopup;
                    articleSection.PreviewImageCode = section.PreviewImageCode;
                    articleSection.PreviewImageTitle = section.PreviewImageTitle;
                    articleSection.CssClass = section.CssClass;
                    articleSection.TemplateSectionId = section.TemplateSectionId;
                    articleSection.IsTemplateSection = section.IsTemplateSection;
                    articleSection.ToggleText = section.ToggleText;
                    articleSection.ToggleSection = section.ToggleSection;
                    articleSection.SectionName = section.SectionName;
                    articleSection.HideWhenEmpty = section.HideWhenEmpty;

                    IArticleSectionDao articleSectionDao = DaoFactory.CreateDao<IArticleSectionDao>();
                    // articleSection.Id is read after Save, so any id that Save assigns to a new
                    // section is the one the settings and resources below are attached to.
                    articleSectionDao.Save(articleSection);

                    if (section.IsTemplateSection)
                    {
                        // Only template sections store their own section settings; other sections
                        // get theirs from their template when read.
                        SaveArticleSectionTemplateSetting(section, articleSection.Id);
                    }

                    SaveResources(articleSection.Id, section.Resources);


                    sortOrder++;
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Saves a section's resources in list order with SortOrder 1, 2, 3 and so on. Text
        /// children are saved after their parent, with the id SaveResource returned as
        /// ParentArticleResourceId and SortOrder 0 for all of them, so SortOrder does not record
        /// their order among themselves. Every resource, including each child, gets this sectionId,
        /// which reattaches a resource that moved between sections.
        /// </summary>
        private void SaveResources(int sectionId, List<Resource> resources)
        {
            int sortOrder = 1;
            foreach (Resource resource in resources)
            {
                int resourceId = SaveResource(sectionId, resource, null, sortOrder);
                sortOrder++;
                if (resource.ResourceType == ResourceType.Text)
                {
                    TextResource textResource = (TextResource)resource;
                    foreach (Resource resourceInText in textResource.Resources)
                    {
                        SaveResource(sectionId, resourceInText, resourceId, 0);
                    }

                    // Runs after the parent has an id, because a new text resource's setting row
                    // uses that id as TemplateArticleResourceId.
                    SaveArticleResourceTemplateSetting(textResource, resourceId);
                }
            }
        }

        /// <summary>
        /// Stores a text resource's disabled child types as pipe-separated integers, the format
        /// PopulateArticleResourceSettingsFromTemplate splits. For example, types 3 and 7 become
        /// "3|7", and an empty list becomes "". A resource that already had an id updates its
        /// existing setting rows. A new one gets a single new row keyed by templateResourceId, the
        /// id SaveResource just returned.
        /// </summary>
        private void SaveArticleResourceTemplateSetting(TextResource resource, int templateResourceId)
        {
            if (resource.Id > 0)
            {
                // Settings are looked up by the resource's own id, and if none exist nothing is
                // written. Every fetched row is saved back, including rows with other names, which
                // are saved unchanged.
                ArticleResourceSettingsCollection resourceSettings = GetArticleResourceSettings(resource.Id);

                foreach (ArticleResourceSettings resourceSetting in resourceSettings)
                {
                    if (resourceSetting.ArticleResourceSetting == "DisabledResourceType")
                    {
                        string value = string.Empty;
                        foreach (int resourceType in resource.DisabledResourceTypes)
                        {
                            // The separator goes only between values: value is empty before the
                            // first number, so 3 and then 7 give "3|7".
                            if (string.IsNullOrEmpty(value) == false)
                            {
                                value = value + "|";
                            }
                            value = value + resourceType.ToString(CultureInfo.InvariantCulture);
                        }
                        resourceSetting.ArticleResourceSettingValue = value;
                    }
                    SaveArticleResourceSettings(resourceSetting);
                }
            }
            else
            {
                ArticleResourceSettings resourceSetting = new ArticleResourceSettings();
                resourceSetting.ArticleResourceSetting = "DisabledResourceType";
                resourceSetting.TemplateArticleResourceId = templateResourceId;
                string value = string.Empty;
                foreach (int resourceTypeNumber in resource.DisabledResourceTypes)
                {
                    // Casting to ResourceType and back to int leaves the number unchanged, so this
                    // loop builds the same text as the one above.
                    ResourceType resourceType = (ResourceType)resourceTypeNumber;
                    if (string.IsNullOrEmpty(value) == false)
                    {
                        value = value + "|";
                    }
                    value = value + ((int)resourceType).ToString(CultureInfo.InvariantCulture);
                }
                resourceSetting.ArticleResourceSettingValue = value;
                SaveArticleResourceSettings(resourceSetting);
            }
        }

        /// <summary>
        /// Saves one resource row and rewrites its attributes by reflection. Each public property
        /// of the runtime type marked with PersistablePropertyAttribute becomes one attribute row
        /// named after the property. Its value is the property's ToString output, HTML-encoded, or
        /// null when the property is null. Readers such as GetRelatedVendorResource look attributes
        /// up by those names. The method returns the resource id after Save, which SaveResources
        /// uses as the parent id of text children.
        /// </summary>
        private int SaveResource(int sectionId, Resource resource, int? parentResourceId, int sortOrder = 0)
        {
            PropertyInfo[] pis = resource.GetType().GetProperties();

            IArticleResourceDao articleResourceDao = DaoFactory.CreateDao<IArticleResourceDao>();
            ArticleResource newArticleResource = new ArticleResource();
            newArticleResource.Id = resource.Id;
            newArticleResource.ArticleSectionId = sectionId;
            newArticleResource.ArticleResourceCode = resource.ResourceCode;
            newArticleResource.ArticleResourceType = resource.ResourceType;
            newArticleResource.TemplateArticleResourceId = resource.TemplateResourceId;
            newArticleResource.ParentArticleResourceId = parentResourceId;
            newArticleResource.SortOrder = sortOrder;
            // The row is saved before the attributes so that newArticleResource.Id is ready for
            // their ArticleResourceId.
            articleResourceDao.Save(newArticleResource);

            IArticleResourceAttributeDao articleResourceAttributeDao = DaoFactory.CreateDao<IArticleResourceAttributeDao>();
            // Clears the attributes stored under the incoming resource.Id before writing them all
            // again, so rows from an earlier save are not duplicated.
            articleResourceAttributeDao.DeleteByResourceId(resource.Id);
            foreach (PropertyInfo propertyInfo in pis)
            {
                PersistablePropertyAttribute persistablePropertyAttribute =
                    Attribute.GetCustomAttribute(propertyInfo, typeof(PersistablePropertyAttribute)) as PersistablePropertyAttribute;
                if (persistablePropertyAttribute != null)
                {
                    ArticleResourceAttribute newArticleResourceAttribute = new ArticleResourceAttribute();
                    newArticleResourceAttribute.ArticleResourceId = newArticleResource.Id;
                    newArticleResourceAttribute.ArticleResourceAttributeName = propertyInfo.Name;
                    object rsrc = propertyInfo.GetValue(resource, null);
                    if (rsrc != null)
                    {
                        // ToString follows the current culture for numbers and dates; a bool gives
                        // "True" or "False", which Convert.ToBoolean reads back.
                        string finalString = StringHelper.HtmlEncode(rsrc.ToString());
                        newArticleResourceAttribute.ArticleResourceAttributeValue = finalString;
                    }
                    else
                    {
                        newArticleResourceAttribute.ArticleResourceAttributeValue = null;
                    }
                    // Every attribute written here is marked enabled.
                    newArticleResourceAttribute.Enabled = true;
                    articleResourceAttributeDao.Save(newArticleResourceAttribute);
                }
            }

            return newArticleResource.Id;
        }


        /// <summary>
        /// Returns the article DAO's list for the given site, article type and template flag.
        /// </summary>
        public ArticleCollection GetArticles(int siteId, int articleTypeId, bool isArticleTemplate)
        {
            return DaoFactory.CreateDao<IArticleDao>().GetArticles(siteId, articleTypeId, isArticleTemplate);
        }
    }
}
