/*
 * Segment kinds with explicit values: None 0, Expression 1, Inclusion 2, Exclusion 3.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum SegmentType
    {
        #region	Enumeration Members

        None = 0,
        Expression = 1,
        Inclusion = 2,
        Exclusion = 3

        #endregion	Enumeration Members
    }
}
