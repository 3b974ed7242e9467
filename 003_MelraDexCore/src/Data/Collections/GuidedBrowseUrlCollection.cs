/*
 * Serializable typed list of GuidedBrowseUrl entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class GuidedBrowseUrlCollection : EntityCollection<GuidedBrowseUrl>
    {
    }
}
