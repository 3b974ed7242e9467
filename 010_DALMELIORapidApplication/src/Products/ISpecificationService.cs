/*
 * Declares the query, paging, counting and persistence operations for Specification entities.
 * SpecificationService implements each one by delegating to a specification repository.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Application.Products
{
    public interface ISpecificationService
    {
        IEnumerable<Specification> Retrieve(Expression<Func<Specification, bool>> filter);

        IEnumerable<Specification> Retrieve<TProperty>(int offset, int limit, Func<Specification, TProperty> sort, bool sortByAscending);

        /// <summary>
        /// The filter is an expression tree, but the sort key is a plain delegate. Offset and limit
        /// go to the repository exactly as given.
        /// </summary>
        IEnumerable<Specification> Retrieve<TProperty>(Expression<Func<Specification, bool>> filter, int offset, int limit, Func<Specification, TProperty> sort, bool sortByAscending);

        Specification RetrieveById(int id);

        void Store(Specification productSpecification);

        /// <summary>
        /// Unlike Store, the implementation commits the repository's unit of work after storing.
        /// </summary>
        void Save(Specification productSpecification);

        void Delete(Specification productSpecification);

        int Count(Expression<Func<Specification, bool>> filter);
    }
}
