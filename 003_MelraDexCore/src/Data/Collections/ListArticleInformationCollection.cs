/*
 * Serializable list of composite ListArticleInformation records built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ListArticleInformationCollection : EntityCollection<ListArticleInformation>
    {
    }
}
