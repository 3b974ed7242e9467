/*
 * Marker attribute with no data. Because it is internal, only this assembly can apply it.
 */
using System;

namespace MelraDex.Core.Web.Dto.Articles
{
    internal sealed class PersistablePropertyAttribute : Attribute
    {
        public PersistablePropertyAttribute()
        {
        }
    }
}
