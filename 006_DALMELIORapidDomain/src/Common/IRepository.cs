/*
 * Contract for storing, deleting, looking up, listing and counting entities of one DomainEntity
 * type, with changes grouped under the repository's unit of work.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace DALMELIO.Rapid.Domain.Common
{
    public interface IRepository<TEntity> where TEntity : DomainEntity
    {
        IUnitOfWork UnitOfWork { get; }

        TEntity GetById(params object[] ids);
        TEntity Delete(TEntity item);
        void Store(TEntity item);
        IEnumerable<TEntity> Retrieve(Expression<Func<TEntity, bool>> filter);
        /// <summary>
        /// The filter is an expression tree but the sort key is a plain delegate; offset and limit
        /// select one page.
        /// </summary>
        IEnumerable<TEntity> Retrieve<TProperty>(Expression<Func<TEntity, bool>> filter, int offset, int limit, Func<TEntity, TProperty> sort, bool sortByAscending);
        IEnumerable<TEntity> Retrieve<TProperty>(int offset, int limit, Func<TEntity, TProperty> sort, bool sortByAscending);
        int Count(Expression<Func<TEntity, bool>> filter);
    }
}
