/*
 * Declares the query, paging, counting and persistence operations for Task entities. TaskService
 * implements them over a task repository.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain.Tasks;

namespace DALMELIO.Rapid.Application.Tasks
{
    public interface ITaskService
    {
        IEnumerable<Task> Retrieve(Expression<Func<Task, bool>> filter);

        IEnumerable<Task> Retrieve<TProperty>(int offset, int limit, Func<Task, TProperty> sort, bool sortByAscending);

        IEnumerable<Task> Retrieve<TProperty>(Expression<Func<Task, bool>> filter, int offset, int limit, Func<Task, TProperty> sort, bool sortByAscending);

        Task RetrieveById(int id);

        void Store(Task task);

        /// <summary>
        /// The implementation commits the repository's unit of work after storing.
        /// </summary>
        void Save(Task task);

        /// <summary>
        /// The implementation commits right after deleting, unlike Store.
        /// </summary>
        void Delete(Task task);

        int Count(Expression<Func<Task, bool>> filter);
    }
}
