/*
 * Serializable list of composite PublicUserProfileInformation records, with EntityCollection's
 * AddRange and TotalCount.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class PublicUserProfileInformationCollection : EntityCollection<PublicUserProfileInformation>
    {
        
    }
}
