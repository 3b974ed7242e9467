/*
 * Holds string and number constants used as setting names, display values and action ids.
 * GetParameterSettingText maps four of the setting keys to readable labels.
 * GetProductUpdateProperties returns the two product property keys that can be updated, both of
 * which that method can label.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Helpers
{
    public static class ParameterHelper
    {
        public const string Enabled = "Enabled";
        public const string Disabled = "Disabled";
        public const string Yes = "Yes";
        public const string No = "No";
        public const string True = "True";
        public const string False = "False";
        public const string Left = "Left";
        public const string Right = "Right";

        public const string DisplayTitleLink = "Title";
        public const string DisplayImageLink = "Image";
        public const string All = "All";
        public const string RequestService = "RequestService";

        public const string MatrixDefaultImageName = "matrixdefault";
        public const string ProductDefaultImageName = "productdefault";

        public const string PrimaryLeadForm = "PrimaryLeadForm";
        public const string SecondaryLeadForm = "SecondaryLeadForm";
        public const string CategoryLeadForm = "CategoryLeadForm";

        public const string SpecificationDescription = "description";
        public const string SearchCategoryProductDescription = "Product Description";
        public const string LeadButton = "LeadButton";
        public const string ClickThroughButton = "ClickThroughButton";

        public const string LinkProductDetail = "ProductDetail";

        /// <summary>
        /// Action id 0 is paired with the click-through flag "v" below. Action id -1 is paired with
        /// "p", which lets these special ids sit apart from positive ids.
        /// </summary>
        public const int VendorWebsiteActionId = 0;
        public const string VendorWebsiteFlagForClickThrough = "v";

        public const int ProductWebsiteActionId = -1;
        public const string ProductWebsiteFlagForClickThrough = "p";

        public const string One = "1";
        public const string Zero = "0";

        public const string SpecificationQuantity = "quantity";

        /// <summary>
        /// Numeric setting value; the shown code does not compare it with anything.
        /// </summary>
        public const int ProductBasedArticles = 2000;

        public const string SpecificationSeoDescription = "seo description";

        public const string FeaturedLevelSetting = "FeaturedLevel";

        /// <summary>
        /// Action id 2001, a fixed value sitting beside the 0 and -1 click-through action ids.
        /// </summary>
        public const int AddToQuartzyActionId = 2001;

        public const string IncludeInTitleAndDesc = "IncludeInTitleAndDesc";
        public const string IncludeInHeadingTag = "IncludeInHeadingTag";

        /// <summary>
        /// These two lower-case keys are the product update properties; GetProductUpdateProperties
        /// returns them and GetParameterSettingText labels them.
        /// </summary>
        public const string UpdateProductPropertyDisplayStatusValue = "displaystatus";
        public const string UpdateProductPropertyEnabledStatusValue = "enabledstatus";

        public const string CategoryDefaultImageName = "categorydefault";
        public const string ArticleDefaultImageName = "articledefault";
        public const string ContentDefaultImageName = "contentdefault";
        /// <summary>
        /// "Default" names the default publish date format; the next constant is a .NET custom date
        /// format string, not a label.
        /// </summary>
        public const string ArticlePublishDateFormatDefault = "Default";
        public const string ArticlePublishDateFormatMMMMddyyyy = "MMMM dd, yyyy";

        /// <summary>
        /// The switch matches exactly and is case-sensitive, so "DisplayStatus" or null get no
        /// label. Any unknown name yields an empty string, not an exception.
        /// </summary>
        public static string GetParameterSettingText(string settingName)
        {
            var parameterSettingText = string.Empty;

            switch (settingName)
            {                    
                case ParameterHelper.IncludeInTitleAndDesc:
                    parameterSettingText = "Include in Page Title and Meta Description";
                    break;
                case ParameterHelper.IncludeInHeadingTag:
                    parameterSettingText = "Include in Heading Tag";
                    break;
                case ParameterHelper.UpdateProductPropertyDisplayStatusValue:
                    parameterSettingText = "Display Status";
                    break;
                case ParameterHelper.UpdateProductPropertyEnabledStatusValue:
                    parameterSettingText = "Enabled Status";
                    break;
            }
            return parameterSettingText;
        }

        /// <summary>
        /// Builds a new list on every call, so callers may change it without affecting other
        /// callers.
        /// </summary>
        public static List<string> GetProductUpdateProperties()
        {
            return new List<string>() { UpdateProductPropertyDisplayStatusValue, UpdateProductPropertyEnabledStatusValue };
        }

        
    }
}
