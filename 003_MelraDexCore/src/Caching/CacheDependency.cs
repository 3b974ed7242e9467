/*
 * Builds a reverse dependency map once, in the static constructor, from the DaoDependency XML
 * resource. Each dao's name is added to the list of every type it joins, so a key is a joined type
 * and its values are the daos that join it. For example, a dao named XDao joining YDao and ZDao
 * yields YDao→[XDao] and ZDao→[XDao]. CachingInterceptor.ClearCache uses GetDependentTypes to
 * reset those dependents along with the changed type.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Xml;

using MelraDex.Core.Properties;

namespace MelraDex.Core.Caching
{
    /// <summary>
    /// Calculates dependencies between Daos
    /// </summary>
    public static class CacheDependency
    {
        /// <summary>
        /// Caching dependency matrix
        /// </summary>
        private static Dictionary<string, StringCollection> _cacheDependencyMatrix;

        /// <summary>
        /// Static constructor.
        /// </summary>
        static CacheDependency()
        {
            // Created before parsing, so the matrix is non-null and simply empty when the resource
            // is null or empty.
            _cacheDependencyMatrix = new Dictionary<string, StringCollection>();

            string daoDependency = Resources.DaoDependency;
            if (!string.IsNullOrEmpty(daoDependency))
            {
                var doc = new XmlDocument();
                doc.LoadXml(daoDependency);
                // Only "dao" elements directly under the root are read; each must have a "name"
                // child.
                foreach (XmlNode daoNode in doc.DocumentElement.SelectNodes("dao"))
                {
                    string typeName = daoNode.SelectSingleNode("name").InnerText;
                    foreach (XmlNode joinNode in daoNode.SelectNodes("joins/join"))
                    {
                        string joinTypeName = joinNode.InnerText;
                        StringCollection list = null;
                        // Keys are the joined type names, not the dao that declares the join,
                        // which is what makes the lookup reverse.
                        if (_cacheDependencyMatrix.ContainsKey(joinTypeName))
                        {
                            list = _cacheDependencyMatrix[joinTypeName];
                        }
                        else
                        {
                            list = new StringCollection();
                            _cacheDependencyMatrix.Add(joinTypeName, list);
                        }

                        // A dao that lists the same join twice is stored only once under that key.
                        if (!list.Contains(typeName))
                        {
                            list.Add(typeName);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Caching dependency
        /// </summary>
        public static Dictionary<string, StringCollection> CacheDependencyMatrix
        {
            get { return _cacheDependencyMatrix; }
        }

        /// <summary>
        /// Get dependent types to clear
        /// </summary>
        /// <param name="typeName">Type name</param>
        /// <returns>Dependent cache types</returns>
        public static StringCollection GetDependentTypes(string typeName)
        {
            StringCollection dependentTypeNames = null;
            if (_cacheDependencyMatrix.ContainsKey(typeName))
            {
                // Returns the stored collection itself, so a caller that modifies it changes the
                // shared matrix.
                dependentTypeNames = _cacheDependencyMatrix[typeName];
            }
            else
            {
                // An unknown type gets a fresh empty collection that is not added to the matrix,
                // so callers can enumerate the result without a null check.
                dependentTypeNames = new StringCollection();
            }

            return dependentTypeNames;
        }
    }
}
