/*
 * Pairs a CategorySearchAspect with its aspect contents; the collection is created with the
 * object, has no setter and is filled in place.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CategorySearchAspectInformation
    {
        private CategorySearchAspectContentCollection _contents = new CategorySearchAspectContentCollection();
        
        public CategorySearchAspect CategorySearchAspect { get; set; }
        public CategorySearchAspectContentCollection Contents
        {
            get { return _contents; }
        }
    }
}
