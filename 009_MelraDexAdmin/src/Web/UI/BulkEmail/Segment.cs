/*
 * A data holder for a bulk email segment: its id, name, type id and segment fields. SegmentFields
 * starts as an empty list and, unlike Field.Options, has a setter, so it can be replaced as a
 * whole.
 */
using System.Collections.Generic;

namespace MelraDex.Admin.Web.UI.BulkEmail
{
    public class Segment
    {
        #region Declare private variable
        private List<SegmentField> _segmentFields = new List<SegmentField>();
        #endregion
        #region Property
        public int Id
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }
        public int TypeId
        {
            get;
            set;
        }
        public List<SegmentField> SegmentFields
        {
            get
            {
                return _segmentFields;
            }
            set
            {
                _segmentFields = value;
            }
        }
        #endregion
    }
}
