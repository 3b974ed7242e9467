/*
 * Generic list of one BaseParameter subtype whose items are found by ParameterType through a
 * linear scan that stops at the first match. GetParameterValue returns that item's ParameterValue
 * and GetParameter the item itself; both return null when no item has the type. The base here is
 * the framework Collection, and AddRange appends items through Add, ignoring a null source.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;

namespace MelraDex.Core.Data.Collections.ParameterCollections
{
    [Serializable]
    public class BaseParameterCollection<T> : Collection<T>, IParameterCollection where T : BaseParameter, new()
    {
        public string GetParameterValue(ParameterType parameterType)
        {
            // Null remains the result when nothing matches, unlike the empty string returned by
            // ArticleTypeParameterCollection.
            string value = null;

            // With duplicate parameter types only the first in list order is read.
            foreach (T parameter in Items)
            {
                if (parameter.ParameterType == parameterType)
                {
                    value = parameter.ParameterValue;
                    break;
                }
            }

            return value;
        }

        /// <summary>
        /// Same scan as GetParameterValue but returns the parameter object, typed as BaseParameter.
        /// </summary>
        public BaseParameter GetParameter(ParameterType parameterType)
        {
            foreach (T parameter in Items)
            {
                if (parameter.ParameterType == parameterType)
                {
                    return parameter;
                }
            }

            return null;
        }

        /// <summary>
        /// Appends in enumeration order; a null sequence adds nothing.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            if (collection != null)
            {
                foreach (T item in collection)
                {
                    Add(item);
                }
            }
        }
    }
}
