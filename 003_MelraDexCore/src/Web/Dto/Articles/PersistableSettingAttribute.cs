/*
 * Marker attribute with no data, applied to values such as Section's Locked flag.
 */
using System;

namespace MelraDex.Core.Web.Dto.Articles
{
    internal sealed class PersistableSettingAttribute : Attribute
    {
        public PersistableSettingAttribute()
        {
        }
    }
}
