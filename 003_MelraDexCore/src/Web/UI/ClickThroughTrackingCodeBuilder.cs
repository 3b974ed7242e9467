using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Web.UI
{
    /// <summary>
    /// Provides java script code for tracking click through links.
    /// Code added to each web page on portal sites to track 
    /// click throughs.
    /// </summary>
    public class ClickThroughTrackingCodeBuilder
    {
        /// <summary>
        /// Each name below becomes a property key in a client script object, so renaming one
        /// changes the keys the page script reads.
        /// </summary>
        private const string ItemId = "itemId";
        private const string ItemName = "itemName";
        private const string FeaturedItem = "featuredItem";
        private const string MatrixPosition = "matrixPosition";
        private const string CategoryName = "catName";
        private const string VendorName = "vendorName";
        private const string VendorId = "vendorId";
        private const string CategoryId = "catId";
        private const string ClickThroughTypeId = "clickThroughTypeId";
        private const string ClickThroughType = "clickThroughType";
        private const string ModelId = "modelId";
        private const string VendorGroupPosition = "vendorGroupPosition";
        private const string MatrixVendorPosition = "matrixVendorPosition";
        /// <summary>
        /// Featured markers written for products of rank 3 and rank 4 respectively.
        /// </summary>
        private const string FeaturedItemValue = "FI";
        private const string FeaturedPlusItemValue = "FP";
        /// <summary>
        /// Holds the whole object literal as it is built; it is never cleared, so one instance
        /// serves one script.
        /// </summary>
        private StringBuilder sbTrackingScript;
        /// <summary>
        /// One-based count of objects actually written, used to decide whether a leading comma is
        /// needed.
        /// </summary>
        private int trackingObjectCount;
        /// <summary>
        /// Object ids already written; a repeated id is skipped so the literal never holds the same
        /// key twice.
        /// </summary>
        private List<string> addedObjectIds;

        #region Public methods

        /// <summary>
        /// Creates new instance of the code 
        /// builder class
        /// </summary>
        public ClickThroughTrackingCodeBuilder()
        {
            this.sbTrackingScript = new StringBuilder();
            this.addedObjectIds = new List<string>();
        }

        /// <summary>
        /// Tags the beginning of a click through tracking 
        /// script.
        /// 
        /// If an alternate container for the script has been
        /// used (such as applies in the case of multiple 
        /// search forms on a page) the containerId for the 
        /// script is supplied.
        /// </summary>
        public void BeginTrackingScript(int? moduleInstanceId = null)
        {
            // Without an id the script assigns VP.LinkVars; with one it assigns VP.LinkVars_{id},
            // e.g. VP.LinkVars_12, so several forms on one page keep separate objects.
            if (!moduleInstanceId.HasValue)
            {
                this.sbTrackingScript.Append("VP.LinkVars = {");                
            }
            else
            {
                this.sbTrackingScript.AppendFormat(
                    "VP.LinkVars_{0} = {{",
                    moduleInstanceId);
            }
        }

        /// <summary>
        /// Tags the end of a click through script
        /// </summary>
        public void EndTrackingScript()
        {
            // Closes the literal opened by BeginTrackingScript; call it once, after the last
            // object is added.
            this.sbTrackingScript.Append("};");
        }
        
        #endregion

        #region Private methods

        /// <summary>
        /// Tags the beginning of an object within the 
        /// tracking script. Each object has a unique
        /// id.
        /// </summary>
        /// <param name="id">The id of the object</param>
        private void BeginTrackingObject(string id, int? objectIndex)
        {
            // A comma goes before every object except the first; a null index is treated as "not
            // first" and always gets one.
            if (!objectIndex.HasValue || objectIndex > 1)
            {
                this.sbTrackingScript.Append(",");
            }
            
            // The key is "click" plus the id, e.g. "_p42" gives click_p42.
            this.sbTrackingScript.AppendFormat("\nclick{0}: {{", id);
        }

        /// <summary>
        /// Tags the end of an object within the tracking
        /// script.
        /// </summary>
        private void EndTrackingObject()
        {
            // Closes the object opened by BeginTrackingObject; every attribute must be added
            // between the two calls.
            this.sbTrackingScript.Append("}");
        }


        /// <summary>
        /// Adds a string attribute to the click through tracking
        /// script. The attribute will have a name and value, from these
        /// parameters and be properly formatted to take into account
        /// wether it is the first attribute of a script or not.
        /// </summary>
        /// <param name="name">The name of the attribute</param>
        /// <param name="value">The value of the attribute</param>
        /// <param name="firstAttribute">Indicates whether the 
        /// attribute is the first one or not.</param>
        private void AddTrackingAttribute(string name, string value, int truncateLength, bool firstAttribute)
        {
            // Replace any nulls with an empty string
            if (value == null)
            {
                // A null value is written as an empty quoted string, so the key is always present.
                value = string.Empty;
            }

            // Check whether the value is to be truncated
            if (truncateLength > 0)
            {
                // Check whether the length of the value exceeds the 
                // legth passed into the method
                if (value.Length > 100)
                {
                    // Truncate the value to the required length
                    value = value.Substring(0, truncateLength);
                }
            }

            // Check whether the attribute is not the first
            // attribute of the script
            if (!firstAttribute)
            {
                // Add a comma to the script before adding the 
                // attribute
                this.sbTrackingScript.Append(",");
            }

            // Runs of anything other than ASCII letters, digits and whitespace become one "-",
            // e.g. "Bob's A/B" becomes "Bob-s A-B". This also removes quotes that would end the
            // single-quoted value early.
            value = Regex.Replace(value, "[^a-zA-Z0-9\\s]+", "-");
            // Newline is whitespace and survives the regex above, so it is replaced here to keep
            // the value on one line.
            value = value.Replace("\n", "-");

            // Add the attribute to the script
            this.sbTrackingScript.AppendFormat(
                "{0} : '{1}'", 
                name, 
                value);
        }

        /// <summary>
        /// Overload for adding an int attribute to the click through 
        /// script which is written to the page and used for tracking the 
        /// success of a campaign.
        /// </summary>
        /// <param name="name">The name of the attribute</param>
        /// <param name="value">The value of the attribute</param>
        /// <param name="firstAttribute">Indicates wether the 
        /// attribute is the first one or not. If it is not the 
        /// first one a comma is added before the attribute.</param>
        private void AddTrackingAttribute(string name, int value, bool firstAttribute)
        {
            // Check whether the attribute is not the first
            // attribute of the script
            if (!firstAttribute)
            {
                // Add a comma to the script before adding the 
                // attribute
                this.sbTrackingScript.Append(",");
            }

            // Add the attribute to the script
            this.sbTrackingScript.AppendFormat(
                "{0} : {1}", 
                name,
                value);
        }
        #endregion


        #region Public methods (con't)
        /// <summary>
        /// Writes the client side script used to track 
        /// click through links. If tracking objects are found 
        /// the tracking script is constructed and returned to the 
        /// calling code.
        /// 
        /// If no tracking objects are found an empty string is 
        /// returned.
        /// </summary>
        public string GetTrackingCode()
        {
            // Returns empty when no object was added, even if Begin and End were called, so a page
            // never gets an empty literal.
            string trackingScript = string.Empty;

            if (this.addedObjectIds.Count > 0)
            {
                trackingScript = this.sbTrackingScript.ToString();
            }

            return trackingScript;
        }

        /// <summary>
        /// Adds a tracking object to the script whose details
        /// are provided in the parameters supplied.
        /// </summary>
        /// <param name="category">Reference to the current 
        /// category being viewed.</param>
        /// <param name="product">Reference to the product
        /// just clicked on</param>
        /// <param name="vendor">Reference to the vendor
        /// off of which the product is</param>
        public void AddTrackingObject(Category category, Product product, Vendor vendor, int matrixPosition = 0, Model model = null, int vendorGroupIndex = 0, bool featuredProductOutsideCappedArea = false, int matrixVendorPosition = 0)
        {
            // A null product gives id "_p0", so only the first object with no product is written.
            int productId = 0;
            if (product != null)
            {
                productId = product.Id;
            }

            // The invariant culture keeps the digits in the key free of culture-specific
            // formatting.
            string id = string.Format(
                CultureInfo.InvariantCulture, 
                "_p{0}",
                productId);

            // Bail if attempting to add a duplicate object
            if (this.addedObjectIds.Contains(id))
            {
                // Returns before the counter is incremented, so a duplicate does not shift the
                // comma logic.
                return;
            }

            // Increment the count of tracking objects
            this.trackingObjectCount++;

            // Tag the beginning of the object in the tracking script
            this.BeginTrackingObject(id, this.trackingObjectCount);

            // Added the attributes of the object to the script

            // Category details
            if (category != null)
            {
                // The first attribute passes true so no comma follows the opening brace; every
                // later one passes false.
                this.AddTrackingAttribute(CategoryId, category.Id, true);
                this.AddTrackingAttribute(CategoryName, category.Name, 100, false);
            }
            else
            {
                this.AddTrackingAttribute(CategoryId, 0, true);
                this.AddTrackingAttribute(CategoryName, string.Empty, 100, false);
            }

            // Product details
            if (product != null)
            {
                this.AddTrackingAttribute(ItemId, product.Id, false);
                this.AddTrackingAttribute(ItemName, product.Name, 100, false);

                // Products ranked 3 or 4 are marked featured only inside the capped area; outside
                // it the marker is empty.
                if (product.Rank == 3 && !featuredProductOutsideCappedArea)
                {
                    this.AddTrackingAttribute(FeaturedItem, FeaturedItemValue, 0, false);
                }
                else if (product.Rank == 4 && !featuredProductOutsideCappedArea)
                {
                    this.AddTrackingAttribute(FeaturedItem, FeaturedPlusItemValue, 0, false);
                }
                else
                {
                    this.AddTrackingAttribute(FeaturedItem, string.Empty, 0, false);
                }

                // Zero or negative positions are both written as 0.
                if (matrixPosition > 0)
                {
                    this.AddTrackingAttribute(MatrixPosition, matrixPosition, false);
                }
                else
                {
                    this.AddTrackingAttribute(MatrixPosition, 0, false);
                }
            }
            else
            {
                // No values
                this.AddTrackingAttribute(ItemId, 0, false);
                // With no product the featured item and matrix position keys are left out, not
                // written as defaults.
                this.AddTrackingAttribute(ItemName, string.Empty, 100, false);
            }

            // Vendor details
            if (vendor != null)
            {
                // Vendor names are never truncated, unlike category and product names.
                this.AddTrackingAttribute(VendorName, vendor.Name, 0, false);
                this.AddTrackingAttribute(VendorId, vendor.Id, false);
            }
            else
            {
                this.AddTrackingAttribute(VendorName, string.Empty, 0, false);
                this.AddTrackingAttribute(VendorId, 0, false);
            }

            // Model details
            if (model != null)
            {
                this.AddTrackingAttribute(ModelId, model.Id, false);
            }
            else
            {
                this.AddTrackingAttribute(ModelId, 0, false);
            }

            // Always written, so every product object ends with these two keys; the defaults are
            // 0.
            this.AddTrackingAttribute(VendorGroupPosition, vendorGroupIndex, false);
            this.AddTrackingAttribute(MatrixVendorPosition, matrixVendorPosition, false);

            // Tag the end of the object in the script
            this.EndTrackingObject();

            // Add the object id to the list of
            // added objects, to avoid duplicate entries for
            // the same object 
            this.addedObjectIds.Add(id);
        }

        /// <summary>
        /// Adds an object for an action link. Vendor and product website links share the fixed ids
        /// "_av" and "_ap", so only the first of each is written; other actions are keyed by action
        /// id. The action must not be null, since its id and title are always read.
        /// </summary>
        public void AddTrackingObject(Data.Entities.Action action, bool isVendorWebsite, bool isProductWebsite)
        {
            // Create a unique id for the object based on either a
            // predetermined string id, if a particular action,
            // or a concatenation of the action and its id otherwise
            string id = string.Empty;
            if (isVendorWebsite)
            {
                id = string.Format(CultureInfo.InvariantCulture, "_a{0}", "v");
            }
            else if (isProductWebsite)
            {
                id = string.Format(CultureInfo.InvariantCulture, "_a{0}", "p");
            }
            else
            {
                id = string.Format(CultureInfo.InvariantCulture, "_a{0}", action.Id);
            }

            // Bail if attempting to add a duplicate object
            if (this.addedObjectIds.Contains(id))
            {
                return;
            }

            // Increment the count of tracking objects
            this.trackingObjectCount++;

            // Tag the beginning of the object in the tracking script
            this.BeginTrackingObject(id, this.trackingObjectCount);

            // Added the attributes of the object to the script

            // Titlebar details
            this.AddTrackingAttribute(ClickThroughTypeId, action.Id, true);
            // The title is not truncated, since the length passed is 0.
            this.AddTrackingAttribute(ClickThroughType, action.Title, 0, false);

            // Tag the end of the object in the script
            this.EndTrackingObject();

            // Add the object id to the list of
            // added objects, to avoid duplicate entries for
            // the same object 
            this.addedObjectIds.Add(id);
        }
        #endregion
    }
}
