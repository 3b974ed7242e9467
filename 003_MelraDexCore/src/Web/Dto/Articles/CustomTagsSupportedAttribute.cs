/*
 * Marker attribute with no members, allowed only on properties.
 */
using System;

namespace MelraDex.Core.Web.Dto.Articles
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class CustomTagsSupportedAttribute : Attribute
    {
    }
}
