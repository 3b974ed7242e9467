/*
 * Gives Task entities the generic repository's lookup, query, store and delete operations over the
 * shared RapidContext, through ITaskRepository.
 */
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain.Common;
using DALMELIO.Rapid.Domain.Tasks;
using DALMELIO.Rapid.Persistence.Common;
using EntityState = System.Data.Entity.EntityState;

namespace DALMELIO.Rapid.Persistence.Tasks
{
	public class TaskRepository : Repository<Task>, ITaskRepository
	{
		public TaskRepository(RapidContext context)
			: base(context)
		{
		}
	}
}
