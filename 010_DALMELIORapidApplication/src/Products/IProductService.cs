/*
 * Declares the query, paging, counting and persistence operations for Product entities, plus a
 * lookup by task and source row. ProductService implements them on top of a product repository.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Application.Products
{
    public interface IProductService
    {
        IEnumerable<Product> Retrieve(Expression<Func<Product, bool>> filter);

        IEnumerable<Product> Retrieve<TProperty>(int offset, int limit, Func<Product, TProperty> sort, bool sortByAscending);

        IEnumerable<Product> Retrieve<TProperty>(Expression<Func<Product, bool>> filter, int offset, int limit, Func<Product, TProperty> sort, bool sortByAscending);

        Product RetrieveById(int id);

        void Store(Product uploadedProduct);

        void Save(Product uploadedProduct);

        void Delete(Product product);

        int Count(Expression<Func<Product, bool>> filter);

        /// <summary>
        /// The implementation returns the last matching product. When nothing matches, it returns a
        /// newly constructed Product instead of null.
        /// </summary>
        Product GetProductByTaskSourceRowId(int taskId, int sourceRowId);
    }
}
