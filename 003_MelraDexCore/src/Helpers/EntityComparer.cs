using System.Collections.Generic;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Helpers
{
    public class EntityComparer<T> : IEqualityComparer<T> where T : EntityBase
    {
        public bool Equals(T x, T y)
        {
            //Same instance or both pointing to null
            if (ReferenceEquals(x, y))
                return true;

            //One of the arguments null?
            if (x == null || y == null)
                return false;

            // Entities of the same type are equal by Id alone, whatever their other field values.
            return x.Id == y.Id;
        }

        public int GetHashCode(T obj)
        {
            if (obj == null)
                return 0;

            // The hash is the Id itself, in line with Equals.
            return obj.Id;
        }
    }
}
