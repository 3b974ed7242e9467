/*
 * A collection of CategoryDetail objects built on the shared EntityCollection base.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Templating
{
    public class CategoryDetailCollection : EntityCollection<CategoryDetail>
    {

    }
}
