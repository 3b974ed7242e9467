/*
 * Serializable list of composite SegmentFieldInformation records built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class SegmentFieldInformationCollection : EntityCollection<SegmentFieldInformation>
    {
    }
}
