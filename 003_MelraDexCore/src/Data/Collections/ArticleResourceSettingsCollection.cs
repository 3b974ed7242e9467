/*
 * Serializable typed list of ArticleResourceSettings entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ArticleResourceSettingsCollection : EntityCollection<ArticleResourceSettings>
    {
    }
}
