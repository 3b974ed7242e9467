/*
 * Ordered collection of InterestGroup items, exposed by BulkEmailUser.Interests.
 */
using System.Collections.ObjectModel;

namespace MelraDex.BulkEmail
{
    public class InterestGroupCollection : Collection<InterestGroup>
    {
        public InterestGroupCollection()
        {
        }
    }
}
