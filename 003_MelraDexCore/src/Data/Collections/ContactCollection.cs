/*
 * Typed collection of Contact objects with no members beyond its base.
 */
using MelraDex.Core;
using MelraDex.Core.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
    public class ContactCollection : Collection<Contact>
    {
        public ContactCollection()
        {
        }
    }
}
