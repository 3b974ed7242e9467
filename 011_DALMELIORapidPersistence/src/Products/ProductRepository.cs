/*
 * Gives Product entities the generic repository's lookup, query, store and delete operations over
 * the shared RapidContext, through IProductRepository, without adding members.
 */
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain.Common;
using DALMELIO.Rapid.Domain.Products;
using EntityState = System.Data.Entity.EntityState;
using DALMELIO.Rapid.Persistence.Common;

namespace DALMELIO.Rapid.Persistence.Products
{
    public class ProductRepository : Repository<Product>, IProductRepository
    {
        public ProductRepository(RapidContext context)
            : base(context)
        {
        }

    }
}
