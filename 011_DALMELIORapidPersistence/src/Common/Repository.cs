/*
 * Provides generic data access for any DomainEntity over one shared RapidContext. Reads query the
 * database, while Store and Delete only change tracking state, so the caller must call
 * UnitOfWork.Commit for writes to persist.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using DALMELIO.Rapid.Domain.Common;
using System.Data.Entity;
using System.Data;

namespace DALMELIO.Rapid.Persistence.Common
{
    public class Repository<TEntity> : IRepository<TEntity> where TEntity : DomainEntity
    {
        private RapidContext _context;

        public Repository(RapidContext context)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            _context = context;       
        }
    
        public IUnitOfWork UnitOfWork
        {
            get
            {
                return _context;
            }
        }

        public RapidContext Context
        {
            get
            {
                return _context;
            }
        }

        public TEntity GetById(params object[] ids)
        {
            // Find returns an entity the context already tracks without a query; otherwise it
            // loads by key values in key order and returns null when no row matches.
            var value = _context.Set<TEntity>().Find(ids);

            return value;
        }

        public TEntity Delete(TEntity item)
        {
            // Attaching first lets Remove accept an entity that this context is not yet tracking;
            // the row is deleted on Commit.
            _context.Set<TEntity>().Attach(item);

            _context.Set<TEntity>().Remove(item);

            return item;
        }

        public void Store(TEntity item)
        {
            // An Id of 0 becomes an INSERT; any other Id, say 42, becomes an UPDATE of every
            // mapped column of row 42.
            _context.Entry(item).State = item.Id == 0 ? EntityState.Added : EntityState.Modified;
        }

        public IEnumerable<TEntity> Retrieve(Expression<Func<TEntity, bool>> filter)
        {
            return _context.Set<TEntity>().Where(filter);
        }

        public IEnumerable<TEntity> Retrieve<TProperty>(Expression<Func<TEntity, bool>> filter, int offset, int limit, Func<TEntity, TProperty> sort, bool sortByAscending)
        {
            // Because sort is a Func rather than an expression, only the filter runs in the
            // database; the matching rows are loaded, then sorted and paged in memory, so offset
            // 20 with limit 10 yields items 21 to 30.
            return sortByAscending 
                ? _context.Set<TEntity>().Where(filter).OrderBy(sort).Skip(offset).Take(limit) 
                : _context.Set<TEntity>().Where(filter).OrderByDescending(sort).Skip(offset).Take(limit);
        }

        public IEnumerable<TEntity> Retrieve<TProperty>(int offset, int limit, Func<TEntity, TProperty> sort, bool sortByAscending)
        {
            return sortByAscending
                ? _context.Set<TEntity>().OrderBy(sort).Skip(offset).Take(limit)
                : _context.Set<TEntity>().OrderByDescending(sort).Skip(offset).Take(limit);
        }

        public int Count(Expression<Func<TEntity, bool>> filter)
        {
            return _context.Set<TEntity>().Count(filter);
        }
    }
}
