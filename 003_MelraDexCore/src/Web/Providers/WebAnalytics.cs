/*
 * Gathers per-request analytics data (category, product, vendor, content and lead identifiers,
 * events, matrix and vendor positions, model and product collections) and turns page events into a
 * script block. Properties start empty and are filled in from outside; Merge folds another
 * instance in without overwriting values already set here, so the order of merges decides which
 * value survives. GetAnalyticsCodeForLeadPopup reads only PageEvents, and
 * FormatWebAnalyticsVariable is a static helper that cleans text.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Web;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Extensions;
using System.Text.RegularExpressions;

namespace MelraDex.Core.Web.Providers
{
    public class WebAnalytics
    {
        /// <summary>
        /// Event code strings. NonProductLeadformSecondPageSubmit shares its value with
        /// UserRegistrationEvent, so once emitted the two read the same.
        /// </summary>
        public const string LeadFormViewEvent = "event7";
        public const string LeadFormSubmitEvent = "event8";
        public const string ProductRequestEvent = "event9";
        public const string UserRegistrationEvent = "event2";
        public const string NewsletterSubscriptionEvent = "event3";
        public const string OptinSubscriptionEvent = "event4";
        public const string ProductBasedArticlesEvent = "event42";
        public const string NonProductLeadformFirstPageSubmit = "event10";
        public const string NonProductLeadformSecondPageSubmit = "event2";

        /// <summary>
        /// Combined by GetAnalyticsCodeForLeadPopup into "s.events = '...';" followed by "s.t();".
        /// </summary>
        private const string AnalyticJavascriptObj = "s";
        private const string AnalyticJavascriptObjInvoke = "t()";
        private const string EventVariableName = "events";


        /// <summary>
        /// Mutable static fields shared by every instance; an assignment anywhere changes them
        /// process-wide.
        /// </summary>
        public static string EnhancedVendorProfile = "enhanced";
        public static string StandardVendorProfile = "standard";

        /// <summary>
        /// Sets the identifier strings to empty rather than null; SearchOptionIds and
        /// ProductSearchOptionIds stay null, which Merge treats the same as empty.
        /// </summary>
        public WebAnalytics()
        {
            CategoryId = string.Empty;
            CategoryName = string.Empty;
            ProductId = string.Empty;
            ProductName = string.Empty;
            VendorId = string.Empty;
            VendorName = string.Empty;
            ContentTypeId = string.Empty;
            ContentId = string.Empty;
            ModelId = string.Empty;
            LeadId = string.Empty;
            VendorProfileType = string.Empty;
            CurrentMatrixPageNumber = 0;
        }

        /// <summary>
        /// The only event list the script builder reads; Merge leaves it untouched.
        /// </summary>
        public List<string> PageEvents { get; } = new List<string>();

        public Data.Collections.ProductCollection Products
        {
            get { return _products; }
        }

        /// <summary>
        /// Returns the current dictionary; Merge replaces the field with a new one, so a reference
        /// taken before a merge does not see the merged entries.
        /// </summary>
        public Dictionary<int, int> MatrixPosition
        {
            get { return _matrixPosition; }
        }

        public Dictionary<int, int> NonFeaturedProductMatrixPosition
        {
            get { return _nonFeaturedProductMatrixPosition; }
        }

        public Dictionary<int, int> VendorGroupPosition
        {
            get { return _vendorGroupPosition; }
        }

        public Dictionary<int, int> MatrixVendorPosition
        {
            get { return _matrixVendorPosition; }
        }

        public ModelCollection Models
        {
            get { return _models; }
        }

        public Dictionary<int, Vendor> Vendors
        {
            get { return _vendors; }
        }

        public Dictionary<int, LeadOriginType> LeadOrigins
        {
            get { return _origins; }
        }

        public Data.Entities.Action Action { get; set; }

        public string CategoryId { get; set; }

        public string CategoryName { get; set; }

        public string ProductId { get; set; }

        public string ModelId { get; set; }

        public string ProductName { get; set; }

        public string VendorId { get; set; }

        public string VendorName { get; set; }

        public string ContentTypeId { get; set; }

        public string ContentId { get; set; }

        public string LeadId { get; set; }

        public bool MatrixCompressed { get; set; }

        /// <summary>
        /// A separate event store from PageEvents: Merge combines it, but the script builder does
        /// not read it.
        /// </summary>
        public StringCollection Events
        {
            get { return _events; }
        }

        public string VendorProfileType { get; set; }

        public Page PreviousPage { get; set; }

        public string SearchOptionIds { get; set; }

        public string ProductSearchOptionIds { get; set; }

        /// <summary>
        /// Starts at 0 and is not carried across by Merge.
        /// </summary>
        public int CurrentMatrixPageNumber { get; set; }

        private readonly ModelCollection _models = new ModelCollection();

        private readonly Data.Collections.ProductCollection _products = new Data.Collections.ProductCollection();

        private Dictionary<int, Vendor> _vendors = new Dictionary<int, Vendor>();

        private Dictionary<int, int> _matrixPosition = new Dictionary<int, int>();

        private Dictionary<int, int> _nonFeaturedProductMatrixPosition = new Dictionary<int, int>();

        private StringCollection _events = new StringCollection();

        private Dictionary<int, LeadOriginType> _origins = new Dictionary<int, LeadOriginType>();

        private Dictionary<int, int> _vendorGroupPosition = new Dictionary<int, int>();

        private Dictionary<int, int> _matrixVendorPosition = new Dictionary<int, int>();

        /// <summary>
        /// Replaces each run of characters other than ASCII letters, digits and whitespace with one
        /// hyphen, so "A&amp;&amp;B" becomes "A-B" and "R &amp; D" becomes "R - D"; null or empty
        /// input returns an empty string.
        /// </summary>
        public static string FormatWebAnalyticsVariable(string text)
        {
            return !string.IsNullOrEmpty(text) ? Regex.Replace(text, "[^a-zA-Z0-9\\s]+", "-") : string.Empty;
        }


        /// <summary>
        /// This isn't really a merge, it copies the data from the instance
        /// passed in into the current instance if the property is not set.
        /// In the case of lists the data from the instance passed in is appended
        /// if the data is not already in the current instance.
        /// </summary>
        /// <param name="webAnalytics">The instance we want to copy data from.</param>
        public void Merge(WebAnalytics webAnalytics)
        {
            // A null argument throws here before anything changes. Events are appended in the
            // other instance's order, skipping exact strings already present, so repeated merges
            // add no duplicates.
            foreach (string e in webAnalytics.Events)
            {
                if (!_events.Contains(e))
                {
                    _events.Add(e);
                }
            }

            // Concatenating this instance's entries before the other's and keeping the first per
            // key means existing keys win: if key 5 maps to 2 here and to 7 in the other, the
            // result maps 5 to 2. A new dictionary is assigned each time.
            _matrixPosition = _matrixPosition.Concat(webAnalytics.MatrixPosition).GroupBy(d => d.Key).ToDictionary(d => d.Key, d => d.First().Value);
            _matrixVendorPosition = _matrixVendorPosition.Concat(webAnalytics.MatrixVendorPosition).GroupBy(d => d.Key).ToDictionary(d => d.Key, d => d.First().Value);
            _nonFeaturedProductMatrixPosition = _nonFeaturedProductMatrixPosition.Concat(webAnalytics.NonFeaturedProductMatrixPosition).GroupBy(d => d.Key).ToDictionary(d => d.Key, d => d.First().Value);
            // Reads the other instance's private field directly, which C# allows within the same
            // class; the same first-wins rule applies.
            _origins = _origins.Concat(webAnalytics._origins).GroupBy(d => d.Key).ToDictionary(d => d.Key, d => d.First().Value);
            _vendorGroupPosition = _vendorGroupPosition.Concat(webAnalytics.VendorGroupPosition).GroupBy(d => d.Key).ToDictionary(d => d.Key, d => d.First().Value);
            _vendors = _vendors.Concat(webAnalytics.Vendors).GroupBy(d => d.Key).ToDictionary(d => d.Key, d => d.First().Value);

            // Models and products from the other instance are compared with this instance's by Id
            // and the result is appended after the existing items.
            _models.AddRange(webAnalytics.Models.Except(_models, (x, y) => x.Id == y.Id));
            _products.AddRange(webAnalytics.Products.Except(_products, (x, y) => x.Id == y.Id));

            // Keeps an existing Action or PreviousPage and takes the other's only when this one is
            // null.
            Action = Action ?? webAnalytics.Action;
            PreviousPage = PreviousPage ?? webAnalytics.PreviousPage;

            // Each identifier string is taken from the other instance only when null or empty
            // here, so a non-empty value is never overwritten, even by a different non-empty one.
            if (string.IsNullOrEmpty(CategoryId))
            {
                CategoryId = webAnalytics.CategoryId;
            }

            if (string.IsNullOrEmpty(CategoryName))
            {
                CategoryName = webAnalytics.CategoryName;
            }

            if (string.IsNullOrEmpty(ProductId))
            {
                ProductId = webAnalytics.ProductId;
            }

            if (string.IsNullOrEmpty(ModelId))
            {
                ModelId = webAnalytics.ModelId;
            }

            if (string.IsNullOrEmpty(ProductName))
            {
                ProductName = webAnalytics.ProductName;
            }

            if (string.IsNullOrEmpty(VendorId))
            {
                VendorId = webAnalytics.VendorId;
            }

            if (string.IsNullOrEmpty(VendorName))
            {
                VendorName = webAnalytics.VendorName;
            }

            if (string.IsNullOrEmpty(ContentTypeId))
            {
                ContentTypeId = webAnalytics.ContentTypeId;
            }

            if (string.IsNullOrEmpty(ContentId))
            {
                ContentId = webAnalytics.ContentId;
            }

            if (string.IsNullOrEmpty(LeadId))
            {
                LeadId = webAnalytics.LeadId;
            }

            if (string.IsNullOrEmpty(VendorProfileType))
            {
                VendorProfileType = webAnalytics.VendorProfileType;
            }

            if (string.IsNullOrEmpty(SearchOptionIds))
            {
                SearchOptionIds = webAnalytics.SearchOptionIds;
            }

            if (string.IsNullOrEmpty(ProductSearchOptionIds))
            {
                ProductSearchOptionIds = webAnalytics.ProductSearchOptionIds;
            }

            // Only a true value is copied, so once MatrixCompressed is true a merge never sets it
            // back to false.
            if (webAnalytics.MatrixCompressed)
            {
                MatrixCompressed = webAnalytics.MatrixCompressed;
            }
        }

        /// <summary>
        /// Get an string which contains the javascript code for front end.
        /// </summary>
        /// <returns>String contains analytics code in javascript syntax</returns>
        public string GetAnalyticsCodeForLeadPopup()
        {
            // Builds one inline script that sets the events variable and then calls the invoke
            // method; with PageEvents "event7", "", "event8" the output is <script
            // type='text/javascript'>s.events = 'event7,event8';s.t();</script>.
            var analyticsCode = new StringBuilder();
            analyticsCode.Append("<script type='text/javascript'>");
            var variableString = AnalyticJavascriptObj + "." + EventVariableName + " = '";
            // Null and empty entries are skipped; with no events the variable is set to an empty
            // string and the call still runs.
            variableString += string.Join(",", PageEvents.FindAll(ev => !string.IsNullOrEmpty(ev)));
            variableString += "';";
            analyticsCode.Append(variableString);
            analyticsCode.Append(AnalyticJavascriptObj + "." + AnalyticJavascriptObjInvoke + ";");
            analyticsCode.Append("</script>");
            return analyticsCode.ToString();
        }
    }
}
