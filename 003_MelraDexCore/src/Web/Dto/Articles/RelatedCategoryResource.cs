/*
 * Holds settings for a related-category resource. The constructor sets ResourceType to
 * RelatedCategory, and all six settings are PersistableProperty values.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.Dto.Articles
{
    public class RelatedCategoryResource : Resource
    {
        /// <summary>
        /// Each constant's text equals a property name below, so keep the two in step when renaming
        /// either.
        /// </summary>
        internal struct AttributeNames
        {
            internal const string DescriptionLength = "DescriptionLength";
            internal const string DisplayCategoryShortName = "DisplayCategoryShortName";
            internal const string MaximumCategories = "MaximumCategories";
            internal const string HideCategoryDescription = "HideCategoryDescription";
            internal const string DisplayCategoryImage = "DisplayCategoryImage";
            internal const string ImageSize = "ImageSize";
        }

        public RelatedCategoryResource()
        {
            ResourceType = ResourceType.RelatedCategory;
        }

        /// <summary>
        /// Nullable, so "not set" stays distinct from 0. MaximumCategories and ImageSize are not
        /// nullable and read 0 when unset.
        /// </summary>
        [PersistableProperty]
        public int? DescriptionLength { get; set; }

        [PersistableProperty]
        public bool DisplayCategoryShortName { get; set; }

        [PersistableProperty]
        public int MaximumCategories { get; set; }

        [PersistableProperty]
        public bool HideCategoryDescription { get; set; }

        /// <summary>
        /// The flags here start false.
        /// </summary>
        [PersistableProperty]
        public bool DisplayCategoryImage { get; set; }

        [PersistableProperty]
        public int ImageSize { get; set; }
    }
}
