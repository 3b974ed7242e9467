namespace MelraDex.Elastic.Core.Data.Collections
{
    using System;

    using MelraDex.Elastic.Core.Data.Entities;

    /// <summary>
    /// Represents a collection of <see cref="CategorySearchAspectContent"/> instances.
    /// </summary>
    [Serializable()]
    public class CategorySearchAspectContentCollection : EntityCollection<CategorySearchAspectContent>
    {
    }
}
