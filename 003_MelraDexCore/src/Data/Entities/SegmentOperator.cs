/*
 * Operators come in pairs: each odd value is a test and the next even value is its negation, e.g.
 * Contains 3, NotContains 4.
 */
namespace MelraDex.Core.Data.Entities
{
    public enum SegmentOperator
    {
        #region	Enumeration Members

        None = 0,
        Equal = 1,
        NotEqual = 2,
        Contains = 3,
        NotContains = 4,
        BeginsWith = 5,
        NotBeginsWith = 6,
        EndsWith = 7,
        NotEndsWith = 8

        #endregion	Enumeration Members
    }
}
