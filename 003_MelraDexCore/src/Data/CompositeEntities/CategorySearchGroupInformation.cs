/*
 * Pairs a CategorySearchGroup with its collection of search-option links.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CategorySearchGroupInformation
    {
        /// <summary>
        /// Created with the object and reachable only through a getter, so callers add to it rather
        /// than assigning a new collection.
        /// </summary>
        private CategorySearchGroupSearchOptionCollection _categorySearchGroupSearchOptions = 
            new CategorySearchGroupSearchOptionCollection();

        public CategorySearchGroup CategorySearchGroup { get; set; }
        public CategorySearchGroupSearchOptionCollection CategorySearchGroupSearchOptions
        {
            get { return _categorySearchGroupSearchOptions; }
        }
    }
}
