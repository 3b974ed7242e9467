/*
 * Holds FixedUrl entities; Top copies the first count items, in order, into a new
 * FixedUrlCollection and leaves this one unchanged.
 */
using System;
using System.Linq;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class FixedUrlCollection : EntityCollection<FixedUrl> 
    {
        public FixedUrlCollection Top(int count)
        {
            var listCollection = new FixedUrlCollection();
            // Take yields all items when count exceeds the size and none when count is zero or
            // negative.
            listCollection.AddRange(this.Take(count));
            return listCollection;
        }
    }
}
