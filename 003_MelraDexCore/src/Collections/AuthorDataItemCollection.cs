/*
 * Holds AuthorDataItem entries; within this namespace `Collection` resolves to the local subclass,
 * so AddRange is available.
 */
using System.Collections.ObjectModel;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Collections
{
    public class AuthorDataItemCollection : Collection<AuthorDataItem>
    {
    }
}
