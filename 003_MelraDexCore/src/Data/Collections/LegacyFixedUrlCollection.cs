/*
 * Serializable EntityCollection of LegacyFixedUrl entities, adding no members of its own.
 */
using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class LegacyFixedUrlCollection : EntityCollection<LegacyFixedUrl>
    {
    }
}
