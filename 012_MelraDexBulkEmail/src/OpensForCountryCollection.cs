/*
 * Ordered collection of OpensForCountry entries that adds no behaviour of its own.
 */
using System.Collections.ObjectModel;

namespace MelraDex.BulkEmail
{
    public class OpensForCountryCollection : Collection<OpensForCountry>
    {
        public OpensForCountryCollection()
        {
        }
    }
}
