/*
 * Converts product display settings, product list sort options and featured product ids between
 * lists and pipe-delimited strings meant for database storage. It also supplies default settings
 * and a table of labelled sort options. The writers join values by their integer codes. The
 * readers split on the same pipe, skip any piece that is not an integer, and return an empty list
 * for null or empty input, so a string written by one method reads back through its namesake
 * overload. Sort option labels come from EnumHelper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using System.Collections.Specialized;
using System.Globalization;

namespace MelraDex.Core.Web.UI
{
    public static class ProductSettingsHelper
    {
        /// <summary>
        /// Every writer and reader here shares this delimiter, so changing it would stop strings
        /// already stored from reading back.
        /// </summary>
        private const char Delimiter = '|';

        /// <summary>
        /// Returns the displaySettings value (for use in database)
        /// </summary>
        public static string GetProductDisplaySettings(List<ProductDisplaySetting> productsDisplaySettings)
        {
            StringBuilder displaySetting = new StringBuilder();
            
            //used to append a delimiter between productDisplaySettings
            foreach (ProductDisplaySetting productDisplaySetting in productsDisplaySettings)
            {
                // A delimiter goes before every item except the first, so codes 1, 3 and 5 become
                // "1|3|5" and an empty list gives an empty string.
                if (displaySetting.Length > 0)
                {
                    displaySetting.Append(Delimiter);
                }                
                // The integer code is stored, not the member name, so stored strings stay valid if
                // members are renamed but not if they are renumbered.
                displaySetting.Append((int)productDisplaySetting);
            }
            return displaySetting.ToString();
        }

        
        /// <summary>
        /// Returns the listSortingParameter string (for use in database)
        /// </summary>
        public static string GetProductListSortingParameterSettings(List<ProductSort> productListSortingParameterSettings)
        {
            StringBuilder listSortingParameters = new StringBuilder();

            //used to append a delimiter between productListSorting
            foreach (ProductSort item in productListSortingParameterSettings)
            {
                if (listSortingParameters.Length > 0)
                {
                    listSortingParameters.Append(Delimiter);
                }
                listSortingParameters.Append((int)item);
            }
            return listSortingParameters.ToString();
        }


        public static List<ProductDisplaySetting> GetProductDisplaySettings(string displaySettings)
        {            
            List<ProductDisplaySetting> productDisplaySettings = new List<ProductDisplaySetting>();
            if (!string.IsNullOrEmpty(displaySettings))
            {
                // Empty or non-numeric pieces are dropped silently, so "1||x|4" yields codes 1 and
                // 4. A numeric piece is cast to the enum even when no member has that value.
                string[] displaySettingsArray = displaySettings.Split(Delimiter);
                foreach (string displaySetting in displaySettingsArray)
                {
                    int displaySettingValue = 0;
                    if (int.TryParse(displaySetting, out displaySettingValue))
                    {
                        productDisplaySettings.Add((ProductDisplaySetting)displaySettingValue);
                    }
                }
            }
            return productDisplaySettings;
        }

        public static List<ProductDisplaySetting> GetDefaultRelatedProductsDisplaySetting()
        {
            // A new list is built on each call, so a caller can modify it without affecting later
            // defaults.
            return new List<ProductDisplaySetting> { ProductDisplaySetting.ProductTitle, ProductDisplaySetting.ProductSummary, ProductDisplaySetting.RequestInfoButton };
        }

        public static string GetFeaturedProducts(List<string> featuredProductItems)
        {
            StringBuilder featuredItem = new StringBuilder();
			
			//used to append a delimiter between featuredProductItems
            foreach (string featuredContentItem in featuredProductItems)
            {
                if (featuredItem.Length > 0)
                {
                    featuredItem.Append(Delimiter);
                }
                // Items are written verbatim; GetFeaturedProductIds later keeps only the pieces
                // that parse as integers.
                featuredItem.Append(featuredContentItem);
            }
            return featuredItem.ToString();
        }	

        /// <summary>
        /// Reads strings built by GetFeaturedProducts, keeping duplicates and preserving their
        /// order.
        /// </summary>
        public static List<int> GetFeaturedProductIds(string productIds)
        {
            List<int> productIdsInt = new List<int>();
            if (!string.IsNullOrEmpty(productIds))
            {
                string[] productIdsArray = productIds.Split(Delimiter);
                foreach (string productId in productIdsArray)
                {
                    int productIdValue = 0;
                    if (int.TryParse(productId, out productIdValue))
                    {
                        productIdsInt.Add(productIdValue);
                    }
                }
            }
            return productIdsInt;

        } 

        public static List<ProductSort> GetProductListSortingParameterSettings(string sortingParameterValue)
        {
            List<ProductSort> productListSortingParameterSettings = new List<ProductSort>();
            if (!string.IsNullOrEmpty(sortingParameterValue))
            {
                string[] sortingParameterValueArray = sortingParameterValue.Split(Delimiter);
                foreach (string item in sortingParameterValueArray)
                {
                    int productSorting = 0;
                    if (int.TryParse(item, out productSorting))
                    {
                        productListSortingParameterSettings.Add((ProductSort)productSorting);
                    }
                }
            }
            return productListSortingParameterSettings;
        }

        /// <summary>
        /// To map database value with display string
        /// </summary>
        public static NameValueCollection GetListSortingParameters()
        {
            NameValueCollection sortingSettingOptions = new NameValueCollection();
            // Enum.GetValues yields the members, which the loop unboxes to their int codes. Each
            // code becomes the key, for example "2", and EnumHelper supplies the matching label.
            foreach (int item in Enum.GetValues(typeof(ProductSort)))
            { 
                string name = item.ToString(CultureInfo.InvariantCulture);
                string value = EnumHelper.GetProductListSortingParameters((ProductSort)item);
                // NameValueCollection.Add appends to an existing key, so two members sharing a
                // code would give one key with comma-joined labels.
                sortingSettingOptions.Add(name, value);
            }
            return sortingSettingOptions;
        }
    }
}
