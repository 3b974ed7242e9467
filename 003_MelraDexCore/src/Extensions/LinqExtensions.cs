/*
 * Adds Except and Intersect overloads that match elements with a caller-supplied equality function
 * instead of an IEqualityComparer, keeping elements of the first sequence lazily by scanning the
 * whole second sequence for each one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace MelraDex.Core.Extensions
{
	public static class LinqExtensions
	{
	    public static IEnumerable<TSource> Except<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second, Func<TSource, TSource, bool> comparer)
        {
            return first.Where(x =>  second.Count(y => comparer(x, y)) == 0);
        }

        public static IEnumerable<TSource> Intersect<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second, Func<TSource, TSource, bool> comparer)
        {
            return first.Where(x =>  second.Count(y => comparer(x, y)) > 0);
        }
	}
}
