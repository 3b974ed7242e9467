/*
 * Gathers the data for one product in a bulk operation: the Product, its URL information,
 * specifications, content actions and their URLs, content actions marked for deletion, display
 * status and categories. The constructor creates each collection and the display status, so none
 * starts null. All of them except ProductCategories are read-only and are filled in place, while
 * ProductCategories can be replaced.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class BulkProductInformation
    {
        private SpecificationCollection _specifications;
        private ActionContentCollection _contentActions;
        private ActionContentCollection _deletedContentActions;
        private ProductDisplayStatus _productDisplayStatus;
        private ContentActionUrlInformationCollection _contentActionUrlInformationList;
        private ProductCategoryCollection _productCategories;

        public Product Product { get; set; }
        public ProductUrlInformation UrlInformation { get; set; }
        public SpecificationCollection Specifications
        {
            get { return _specifications; }
        }
        public ActionContentCollection ContentActions
        {
            get { return _contentActions; }
        }
        public ContentActionUrlInformationCollection ContentActionUrlInformationList
        {
            get { return _contentActionUrlInformationList; }
        }
        public ActionContentCollection DeletedContentActions
        {
             get { return _deletedContentActions; }
        }
        public ProductDisplayStatus ProductDisplayStatus
        {
            get { return _productDisplayStatus; }
        }
        public ProductCategoryCollection ProductCategories
        {
            get { return _productCategories; }
            // This is the only collection with a setter, so assigning null here makes later reads
            // return null.
            set { _productCategories = value; }
        }

        //Constructors
        public BulkProductInformation()
        {
            // Runs for every new instance, so callers can add items straight away without checking
            // for null.
            _specifications = new SpecificationCollection();
            _contentActions = new ActionContentCollection();
            _contentActionUrlInformationList = new ContentActionUrlInformationCollection();
            _deletedContentActions = new ActionContentCollection();
            _productDisplayStatus = new ProductDisplayStatus();
            _productCategories = new ProductCategoryCollection();
        }

    }
}
