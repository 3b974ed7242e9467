/*
 * Segment field kinds numbered implicitly: None 0, Region 1, Static 2, Custom 3.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum SegmentFieldType
    {
        #region	Enumeration Members

        None = 0,
        Region,
        Static,
        Custom

        #endregion	Enumeration Members
    }
}
