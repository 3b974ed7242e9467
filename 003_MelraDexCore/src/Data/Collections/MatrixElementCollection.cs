/*
 * Holds MatrixElement items plus a settable TotalRowCount that is stored apart from Count and not
 * kept in step with it here.
 */
using System;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class MatrixElementCollection : EntityCollection<MatrixElement> 
    {
        public int TotalRowCount { get; set; }
    }
}
