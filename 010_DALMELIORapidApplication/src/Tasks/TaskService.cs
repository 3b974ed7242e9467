/*
 * Application service for Task entities that forwards each call to an injected task repository.
 * The read methods return whatever the repository yields. Save and Delete both commit the
 * repository's unit of work immediately after the repository call, while Store does not commit.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain;
using DALMELIO.Rapid.Domain.Tasks;

namespace DALMELIO.Rapid.Application.Tasks
{
    public class TaskService : ITaskService
    {

        /// <summary>
        /// Assigned only in the constructor, with no null check, so every method depends on a
        /// non-null repository.
        /// </summary>
        private ITaskRepository _taskRepository;

        public TaskService(ITaskRepository taskRepository)
        {
            _taskRepository = taskRepository;
        }

        public IEnumerable<Domain.Tasks.Task> Retrieve(Expression<Func<Domain.Tasks.Task, bool>> filter)
        {
            return _taskRepository.Retrieve(filter);
        }

        public IEnumerable<Domain.Tasks.Task> Retrieve<TProperty>(int offset, int limit, Func<Domain.Tasks.Task, TProperty> sort, bool sortByAscending)
        {
            return _taskRepository.Retrieve(offset, limit, sort, sortByAscending);
        }

        public IEnumerable<Domain.Tasks.Task> Retrieve<TProperty>(Expression<Func<Domain.Tasks.Task, bool>> filter, int offset, int limit, Func<Domain.Tasks.Task, TProperty> sort, bool sortByAscending)
        {
            return _taskRepository.Retrieve(filter, offset, limit, sort, sortByAscending);
        }

        public Domain.Tasks.Task RetrieveById(int id)
        {
            return _taskRepository.GetById(id);
        }

        public void Store(Domain.Tasks.Task task)
        {
            _taskRepository.Store(task);
        }

        /// <summary>
        /// Store runs before Commit so that the commit covers this task.
        /// </summary>
        public void Save(Domain.Tasks.Task task)
        {
            _taskRepository.Store(task);
            _taskRepository.UnitOfWork.Commit();
        }

        /// <summary>
        /// Commits the unit of work immediately after the repository Delete. Among the shown
        /// services, this is the only Delete that does so. If Commit throws, the repository's
        /// Delete has already been called.
        /// </summary>
        public void Delete(Domain.Tasks.Task task)
        {
            _taskRepository.Delete(task);
            _taskRepository.UnitOfWork.Commit();
        }

        public int Count(Expression<Func<Domain.Tasks.Task, bool>> filter)
        {
            return _taskRepository.Count(filter);
        }
    }
}
