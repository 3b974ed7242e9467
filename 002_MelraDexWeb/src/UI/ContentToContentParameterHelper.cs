using System;
using System.Globalization;
using System.Text;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Web.UI
{
    /// <summary>
    /// Packs and unpacks the content relation parameter
    /// "contentId|contentTypeId|associatedContentTypeId|associatedContentId".
    /// </summary>
    public class ContentToContentParameterHelper
    {
        /// <summary>
        /// Content id of The primary content type, 
        /// If category exists , it must be 
        /// </summary>
        public Nullable<Int32> ContentId { set; get; }

        /// <summary>
        /// AssociatedContent id of The primary content type, 
        /// If category exists , it must be 
        /// </summary>
        public Nullable<Int32> AssociatedContentId { set; get; }

        /// <summary>
        /// Content type for Primary content 
        /// or Category if exists
        /// </summary>
        public Nullable<ContentType> ContentType { set; get; }

        /// <summary>
        /// Content Type For Associated Content
        /// </summary>
        public Nullable<ContentType> AssociatedContentType { set; get; }

        /// <summary>
        /// contentId|contentTypeId|associatedContentTypeId|associatedContentId
        /// content id is the category id or primary content id you are looking for.
        /// content type is the the content type for then containing content type.
        /// associated content type is the associated content type.
        /// associated content id is optional
        /// </summary>
        private const Char Delimiter = '|';

        private const String ParameterFormat = "{0}|{1}|{2}|{3}";

        private const int ParameterLength = 4;

        /// <summary>
        /// format is contentId|contentTypeId|associatedContentTypeId|associatedContentId
        /// </summary>
        public static ContentToContentParameterHelper GetContentToContentParameter(string queryString)
        {
            var resultHelper = new ContentToContentParameterHelper();
            if (!String.IsNullOrEmpty(queryString))
            {
                var parameters = queryString.Split(Delimiter);
                // Anything other than exactly four parts leaves every property null; for example
                // "5|2|3" yields nothing.
                if (parameters.Length == ParameterLength)
                {
                    resultHelper.ContentId = GetQueryString(parameters[0]);

                    // Non-numeric parts become null rather than throwing, so "5||3|" gives
                    // ContentId 5, no ContentType, AssociatedContentType 3 and no associated id.
                    if (GetQueryString(parameters[1]).HasValue)
                        resultHelper.ContentType = (ContentType)GetQueryString(parameters[1]).Value;

                    if (GetQueryString(parameters[2]).HasValue)
                        resultHelper.AssociatedContentType = (ContentType)GetQueryString(parameters[2]).Value;

                    resultHelper.AssociatedContentId = GetQueryString(parameters[3]);
                }
            }
            return resultHelper;
        }

        /// <summary>
        /// Null arguments become empty fields, so every result has three delimiters; for example
        /// (5, null, 3, null) gives "5||3|".
        /// </summary>
        public static String GetContentToContentParameterString(Int32? contentId, ContentType? contentType, ContentType? associatedContentType, Int32? associatedContentId)
        {
            String contentParameterValue = String.Empty, associatedContentParameterValue = String.Empty, id = String.Empty, associatedContentId2 = String.Empty;
            if (contentType.HasValue)
                contentParameterValue = ((Int32)contentType.Value).ToString(CultureInfo.InvariantCulture);
            if (associatedContentType.HasValue)
                associatedContentParameterValue = ((Int32)associatedContentType.Value).ToString(CultureInfo.InvariantCulture);

            if (contentId.HasValue)
                id = contentId.ToString();

            if (associatedContentId.HasValue)
                associatedContentId2 = associatedContentId.ToString();

            var result = new StringBuilder();
            result.AppendFormat(CultureInfo.InvariantCulture, ParameterFormat, id,
                                contentParameterValue, associatedContentParameterValue, associatedContentId2);
            return result.ToString();
        }

        /// <summary>
        /// Returns null for empty or non-numeric text instead of 0.
        /// </summary>
        private static Nullable<Int32> GetQueryString(string queryString)
        {
            var result = 0;
            Nullable<Int32> returnResult;
            returnResult = null;
            if (Int32.TryParse(queryString, out result))
                returnResult = result;
            return returnResult;
        }
    }
}
