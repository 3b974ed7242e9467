/*
 * Serializable typed list of ApplicationMessage entities built on EntityCollection.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class ApplicationMessageCollection : EntityCollection<ApplicationMessage>
    {
    }
}
