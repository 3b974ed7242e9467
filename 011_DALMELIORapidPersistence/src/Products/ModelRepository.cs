/*
 * Gives Model entities the generic repository's lookup, query, store and delete operations over
 * the shared RapidContext, through IModelRepository, without adding members.
 */
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain.Common;
using DALMELIO.Rapid.Domain.Products;
using DALMELIO.Rapid.Persistence.Common;
using EntityState = System.Data.Entity.EntityState;

namespace DALMELIO.Rapid.Persistence.Products
{
    public class ModelRepository : Repository<Model>, IModelRepository
    {
        public ModelRepository(RapidContext context) : base(context)
        {
        }
    }
}
