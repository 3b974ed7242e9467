namespace MelraDex.Elastic.Core.Data.Collections
{
    using System;

    using MelraDex.Elastic.Core.Data.Entities;

    /// <summary>
    /// Collection class for holding Content Relevancy entities
    /// </summary>
    [Serializable()]
    public class ContentRelevancyCollection : EntityCollection<ContentRelevancy>
    {
    }
}
