using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Represents a collection of BrowseSearchOptionInformation objects.
    ///</summary>
    public class BrowseSearchOptionInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.BrowseSearchOptionInformation>
    {
        /// <summary>
        /// This class has no Serializable attribute, unlike most collections here.
        /// </summary>
        public BrowseSearchOptionInformationCollection() {}
    }
}
