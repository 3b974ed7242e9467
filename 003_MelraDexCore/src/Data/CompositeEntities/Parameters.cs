/*
 * Resolves display settings by walking a fallback chain over parameter collections stored per
 * entity key. SetParameters fills a sorted store keyed by ParameterKey.Key and keeps the first
 * collection given for each key. The internal CategoryId and SiteId must be set before any lookup,
 * because product-level resolution falls back to that category and category-level resolution falls
 * back to that site. Resolution runs vendor, then product, then category, then site. It moves up a
 * level whenever a level's value is null, empty or parses to Inherit. The site level ends the
 * chain and gives False when it holds no value.
 */
using System;
using System.Collections;
using MelraDex.Core.Data.Collections.ParameterCollections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Core.Data.CompositeEntities
{
    [Serializable]
    public class Parameters
    {
        /// <summary>
        /// Maps each ParameterKey.Key to its IParameterCollection. As SortedList requires, keys
        /// must be non-null and comparable with one another.
        /// </summary>
        private SortedList Store { get; set; }

        public Parameters()
        {
            Store = new SortedList();
        }

        internal void SetParameters(ParameterKey parameterKey, IParameterCollection parameters)
        {
            // The first registration wins. A second collection for a key already present is
            // dropped silently, instead of replacing the first or throwing as SortedList.Add
            // would.
            if (!Store.Contains(parameterKey.Key))
            {
                Store.Add(parameterKey.Key, parameters);
            }
        }

        /// <summary>
        /// This is the category consulted when a product's own setting is missing or Inherit. It is
        /// one value for the whole object, not looked up per product.
        /// </summary>
        internal int CategoryId { get; set; }

        /// <summary>
        /// This is the site consulted when a category's setting is missing or Inherit, whichever
        /// category id was passed.
        /// </summary>
        internal int SiteId { get; set; }

        /// <summary>
        /// Reads the product's value and defers to the category named by CategoryId when that value
        /// is null, empty or Inherit. Example: product Inherit, category empty and site empty gives
        /// False.
        /// </summary>
        public DisplayStatus GetDisplayStatusAtProductLevel(int productId, ParameterType parameterType)
        {
            DisplayStatus displayStatus = DisplayStatus.False;

            string parameterValue = GetProductParameterValue(productId, parameterType);

            if (!String.IsNullOrEmpty(parameterValue))
            {
                // Enum.Parse here is case-sensitive and throws ArgumentException on text that
                // names no DisplayStatus member, so stored values must match member names exactly.
                displayStatus = (DisplayStatus)Enum.Parse(typeof (DisplayStatus), parameterValue);

                if (displayStatus == DisplayStatus.Inherit)
                {
                    displayStatus = GetDisplayStatusAtCategoryLevel(CategoryId, parameterType);
                }
            }
            else
            {
                displayStatus = GetDisplayStatusAtCategoryLevel(CategoryId, parameterType);
            }

            return displayStatus;
        }

        /// <summary>
        /// This is the end of the chain. An Inherit stored at site level is returned as Inherit,
        /// because there is no higher level to consult.
        /// </summary>
        public DisplayStatus GetDisplayStatusAtSiteLevel(int siteId, ParameterType parameterType)
        {
            var displayStatus = DisplayStatus.False;

            string parameterValue = GetSiteParameterValue(siteId, parameterType);

            if (!String.IsNullOrEmpty(parameterValue))
            {
                displayStatus = (DisplayStatus)Enum.Parse(typeof(DisplayStatus), parameterValue);
            }
            else
            {
                displayStatus = DisplayStatus.False;
            }

            return displayStatus;
        }

        /// <summary>
        /// At the category level, a missing value or Inherit moves on to the site given by SiteId.
        /// </summary>
        public DisplayStatus GetDisplayStatusAtCategoryLevel(int categoryId, ParameterType parameterType)
        {
            DisplayStatus displayStatus = DisplayStatus.False;

            string parameterValue = GetCategoryParameterValue(categoryId, parameterType);

            if (!String.IsNullOrEmpty(parameterValue))
            {
                displayStatus = (DisplayStatus)Enum.Parse(typeof(DisplayStatus), parameterValue);

                if (displayStatus == DisplayStatus.Inherit)
                {
                    displayStatus = GetDisplayStatusAtSiteLevel(SiteId, parameterType);
                }
            }
            else
            {
                displayStatus = GetDisplayStatusAtSiteLevel(SiteId, parameterType);
            }

            return displayStatus;
        }

        /// <summary>
        /// This is the entry point of the full chain: vendor, then product, then CategoryId, then
        /// SiteId. Example: vendor empty, product Inherit and category Inherit return whatever the
        /// site value parses to.
        /// </summary>
        public DisplayStatus GetDisplayStatusAtVendorLevel(int productId, int vendorId, ParameterType parameterType)
        {
            DisplayStatus displayStatus = DisplayStatus.False;

            string parameterValue = GetVendorParameterValue(vendorId, parameterType);

            if (!String.IsNullOrEmpty(parameterValue))
            {
                displayStatus = (DisplayStatus)Enum.Parse(typeof(DisplayStatus), parameterValue);

                if (displayStatus == DisplayStatus.Inherit)
                {
                    displayStatus = GetDisplayStatusAtProductLevel(productId, parameterType);
                }
            }
            else
            {
                displayStatus = GetDisplayStatusAtProductLevel(productId, parameterType);
            }

            return displayStatus;
        }

        private string GetProductParameterValue(int productId, ParameterType parameterType)
        {
            var parameterKey = new ParameterKey(ParameterKey.ParameterEntity.Product, productId);
            return GetParameterValue(parameterKey, parameterType);
        }

        private string GetParameterValue(ParameterKey parameterKey, ParameterType parameterType)
        {
            // IndexOfKey returns -1 for an absent key, and SortedList.GetByIndex rejects that
            // index. The key must therefore already have been registered through SetParameters
            // before any lookup.
            var parameterCollection = (IParameterCollection)Store.GetByIndex(Store.IndexOfKey(parameterKey.Key));

            string parameterValue = null;

            // A stored null collection yields null, which every caller treats like an empty value
            // and falls back past.
            if (parameterCollection != null)
            {
                parameterValue = parameterCollection.GetParameterValue(parameterType);
            }

            return parameterValue;
        }

        private string GetSiteParameterValue(int siteId, ParameterType parameterType)
        {
            var parameterKey = new ParameterKey(ParameterKey.ParameterEntity.Site, siteId);
            return GetParameterValue(parameterKey, parameterType);
        }

        private string GetCategoryParameterValue(int categoryId, ParameterType parameterType)
        {
            var parameterKey = new ParameterKey(ParameterKey.ParameterEntity.Category, categoryId);
            return GetParameterValue(parameterKey, parameterType);
        }

        /// <summary>
        /// Unlike the other level readers, this one is public and returns the raw vendor string
        /// with no parsing or fallback.
        /// </summary>
        public string GetVendorParameterValue(int vendorId, ParameterType parameterType)
        {
            var parameterKey = new ParameterKey(ParameterKey.ParameterEntity.Vendor, vendorId);
            return GetParameterValue(parameterKey, parameterType);
        }

        /// <summary>
        /// A shortcut method to make query writing easier
        /// </summary>
        public DisplayStatus ShowProductImageForProduct(int productId)
        {
            // Resolves MatrixShowImage from the product level upward, so vendor settings are never
            // consulted.
            return GetDisplayStatusAtProductLevel(productId, ParameterType.MatrixShowImage );
        }

        /// <summary>
        /// Returns a raw string, checking the category first and then the site. Only null or empty
        /// moves on, so a category value of Inherit comes back as the text itself rather than being
        /// resolved.
        /// </summary>
        public string GetParameterValue(int siteId, int categoryId, ParameterType parameterType)
        {
            string value = GetCategoryParameterValue(categoryId, parameterType);
            if (string.IsNullOrEmpty(value))
            {
                return GetSiteParameterValue(siteId, parameterType);
            }

            return value;
        }

        public string GetParameterValueAtSiteLevel(int siteId, ParameterType parameterType)
        {
            return GetSiteParameterValue(siteId, parameterType);
        }
    }
}
