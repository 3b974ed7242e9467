/*
 * Packs a content id, a content type and an associated content type into one pipe-delimited
 * string, and parses such a string back into a helper whose three nullable properties carry the
 * values. GetContentToContentParameterString writes the values in that order and leaves a slot
 * empty when its value is null. GetContentToContentParameter splits on the same pipe and sets a
 * property only when its slot parses as an integer.
 */
using System;
using System.Globalization;
using System.Text;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.UI
{
    public class ContentToContentParameterHelper
    {
        private const char Delimiter = '|';
        private const string ParameterFormat = "{0}|{1}|{2}";
        private const int ParameterLength = 3;
        
        public int? ContentId { get; set; }
        public ContentType? ContentType { get; set; }
        public ContentType? AssociatedContentType { get; set; }

        public static ContentToContentParameterHelper GetContentToContentParameter(string queryString)
        {
            ContentToContentParameterHelper contentParameters = new ContentToContentParameterHelper();

            if (!string.IsNullOrEmpty(queryString))
            {
                string[] contentParameterArray = queryString.Split(Delimiter);
                // Anything other than exactly three slots leaves every property null, so "5|2" or
                // "5|2|3|4" yields an empty helper.
                if (contentParameterArray.Length == ParameterLength)
                {
                    contentParameters.ContentId = GetQueryString(contentParameterArray[0]);
                    
                    // An empty or non-numeric slot leaves the property null. A numeric slot is
                    // cast to the enum even when no member has that value.
                    if(GetQueryString(contentParameterArray[1]).HasValue)
                        contentParameters.ContentType = (ContentType?)GetQueryString(contentParameterArray[1]);
                    
                    if(GetQueryString(contentParameterArray[2]).HasValue)
                        contentParameters.AssociatedContentType = (ContentType?)GetQueryString(contentParameterArray[2]);
                }
            }

            return contentParameters;
        }

        public static string GetContentToContentParameterString(int? contentId, ContentType? contentType, ContentType? associatedContentType)
        {
			string contentTypeValue = string.Empty;
			string associatedContentTypeValue = string.Empty;
			string contentIdValue = string.Empty;
            
            if (contentType.HasValue)
            {
			    contentTypeValue = ((int)contentType).ToString(CultureInfo.InvariantCulture);
            }

            if (associatedContentType.HasValue)
            {
			    associatedContentTypeValue = ((int)associatedContentType).ToString(CultureInfo.InvariantCulture);
            }

            if (contentId.HasValue)
            {
			    // Unlike the two enum codes, the id is formatted with the current culture's
			    // default integer formatting.
			    contentIdValue = contentId.ToString();
            }
            
            StringBuilder sb = new StringBuilder();
            // For id 12, a null content type and an associated type with code 4, the result is
            // "12||4". Parsing that string back gives id 12, a null ContentType and
            // AssociatedContentType 4.
            sb.AppendFormat(ParameterFormat, contentIdValue, contentTypeValue, associatedContentTypeValue);

            return sb.ToString();
        }

        private static int? GetQueryString(string queryString)
        {
            int idvalue = 0;
            int? value = null;
            if (int.TryParse(queryString, out idvalue))
            { 
                value = idvalue;
            }
            return value;
        }
    }
}
