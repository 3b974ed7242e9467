/*
 * Produces a display label for an enum value. When both a site id and an overriding parameter type
 * are given, the site's parameter value is looked up first. If that value is missing or empty, the
 * label comes from the member's EnumDisplayNameAttribute, and failing that from the value's own
 * name.
 */
using System;
using System.Reflection;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Services;
using MelraDex.Core.Web.UI.DisplayAttributes;

namespace MelraDex.Core.Web.UI.Extensions
{
    public static class EnumExtensions
    {
        public static string DisplayName(this Enum value, ParameterType OverridingParamter = ParameterType.None, int siteId = 0)
        {
            string displayName = null;
            if (siteId != 0 && OverridingParamter != ParameterType.None)
            {
                SiteService siteService = ServiceFactory.CreateService<SiteService>();
                SiteParameter parameter = siteService.GetSiteParameter(siteId, OverridingParamter);
                displayName = parameter?.ParameterValue;
            }

            if (String.IsNullOrEmpty(displayName))
            {
                // A combined flags value or an undefined number has no field with that name, so it
                // falls back to ToString.
                FieldInfo field = value.GetType().GetField(value.ToString());
                var enumDisplayNameAttribute = field == null ? null : System.Attribute.GetCustomAttribute(field, typeof(EnumDisplayNameAttribute)) as EnumDisplayNameAttribute;
                displayName = enumDisplayNameAttribute == null ? value.ToString() : enumDisplayNameAttribute.DisplayName;
            }
            return displayName;
        }
    }
}
