using System;
using MelraDex.Core.Data.Entities;
using System.Linq;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class HttpAliasCollection : EntityCollection<HttpAlias>
    {
        public HttpAlias GetByName(string name)
        {
            // The name must not be null; each alias name is lower-cased the same way inside the
            // predicate so the comparison ignores case.
            name = name.ToLowerInvariant();
            return Items.FirstOrDefault(x =>
            {
                var httpAlias = x.HttpAliasName.ToLowerInvariant();
                return (httpAlias == name ||
                        "www." + httpAlias == name ||
                        httpAlias.Replace("www.", string.Empty) == name) && x.Enabled;
            });
        }

        public HttpAlias GetByDomain(string url)
        {
            var parts = url.Split('.');
            // E.g. "a.b.example.com" splits into four parts, skips two and keeps "example.com";
            // Math.Max keeps the skip at zero, so a single label stays as it is.
            var domainAlias = string.Join(".", parts.Skip(Math.Max(0, parts.Length - 2)).Take(2));
            // Matches the domain itself or a subdomain of it, case-sensitive, enabled aliases only;
            // the first hit wins.
            return Items.FirstOrDefault(x => x.Enabled &&
                (x.HttpAliasName == domainAlias ||
                 x.HttpAliasName.EndsWith("." + domainAlias, StringComparison.Ordinal)));
        }
    }
}
