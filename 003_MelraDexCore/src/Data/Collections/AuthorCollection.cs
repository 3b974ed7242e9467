/*
 * Serializable list of Author entities that can also yield only those whose Enabled flag is set.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class AuthorCollection : EntityCollection<Author>
    {

        /// <summary>
        /// The filter runs lazily, each time the result is enumerated.
        /// </summary>
        public IEnumerable<Author> GetEnabledAuthors()
        {
            foreach (Author author in this.Items)
                if (author.Enabled)
                    yield return author;
        }
    }
}
