/*
 * Pairs a segment with a collection of segment field information created with the object. The
 * getter only exposes that collection, so callers add fields to the same instance.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class SegmentInformation
    {
        private SegmentFieldInformationCollection _segmentFields = new SegmentFieldInformationCollection();

        public Segment Segment { get; set; }

        public SegmentFieldInformationCollection SegmentFieldInformation
        {
            get { return _segmentFields; }
        }
    }
}
