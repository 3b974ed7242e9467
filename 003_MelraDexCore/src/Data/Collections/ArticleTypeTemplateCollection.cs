using System.Collections.ObjectModel;

using MelraDex.Core;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    /// <summary>
    /// Represents a collection of ArticleTypeTemplate objects.
    ///</summary>
    public class ArticleTypeTemplateCollection : Collection<MelraDex.Core.Data.Entities.ArticleTypeTemplate>
    {
        /// <summary>
        /// This uses the ObjectModel Collection and has no Serializable attribute.
        /// </summary>
        public ArticleTypeTemplateCollection() { }
    }
}
