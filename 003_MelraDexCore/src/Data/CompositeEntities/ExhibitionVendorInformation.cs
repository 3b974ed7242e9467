/*
 * Holds an exhibition vendor, a numeric exhibition id and a collection of exhibition category
 * links created with the object. The collection is readonly and has only a getter, so callers fill
 * it instead of replacing it.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ExhibitionVendorInformation
    {
        private readonly ExhibitionCategoryToExhibitionVendorCollection _exhibitionCategoryToExhibitionVendorCollection = new ExhibitionCategoryToExhibitionVendorCollection();
    
        public ExhibitionVendor ExhibitionVendor { get; set; }
        public ExhibitionCategoryToExhibitionVendorCollection ExhibitionCategoryToExhibitionVendors { get { return _exhibitionCategoryToExhibitionVendorCollection; } }
        public int ExhibitionId { get; set; }
    }
}
