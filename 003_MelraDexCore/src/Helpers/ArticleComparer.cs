/*
 * Compares Article objects by their Id instead of by reference, so hash-based collections and LINQ
 * set operations treat two instances with the same Id as one article.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Helpers
{
    [Serializable()]
    public class ArticleComparer : IEqualityComparer<Article>
    {
        public bool Equals(Article x, Article y)
        {
            //Same instance or both pointing to null
            if (ReferenceEquals(x, y)) 
                return true;

            //One of the arguments null?
            if (x == null || y == null) 
                return false;

            return x.Id == y.Id;
        }

        public int GetHashCode(Article article)
        {
            if (article == null)
                return 0;

            // Id doubles as the hash code, which keeps equal articles in the same bucket and
            // matches Equals.
            return article.Id;
        }
    }
}
