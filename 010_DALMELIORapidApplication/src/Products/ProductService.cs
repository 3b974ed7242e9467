/*
 * Application service for Product entities that forwards query, paging, counting, store and delete
 * calls to an injected product repository. Save is the only method here that commits the
 * repository's unit of work. The lookup by task and source row reuses the filtered Retrieve and
 * then reduces the result to a single product.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Application.Products
{
    public class ProductService : IProductService
    {
        /// <summary>
        /// Assigned only in the constructor, with no null check, so every method depends on a
        /// non-null repository.
        /// </summary>
        private IProductRepository _productRepository;

        public ProductService(IProductRepository productRepository)
        {
            _productRepository = productRepository;
        }

        public IEnumerable<Domain.Products.Product> Retrieve(Expression<Func<Domain.Products.Product, bool>> filter)
        {
            return _productRepository.Retrieve(filter);
        }

        public IEnumerable<Domain.Products.Product> Retrieve<TProperty>(int offset, int limit, Func<Domain.Products.Product, TProperty> sort, bool sortByAscending)
        {
            return _productRepository.Retrieve(offset, limit, sort, sortByAscending);
        }

        public IEnumerable<Domain.Products.Product> Retrieve<TProperty>(Expression<Func<Domain.Products.Product, bool>> filter, int offset, int limit, Func<Domain.Products.Product, TProperty> sort, bool sortByAscending)
        {
            return _productRepository.Retrieve(filter, offset, limit, sort, sortByAscending);
        }

        public Domain.Products.Product RetrieveById(int id)
        {
            return _productRepository.GetById(id);
        }

        public void Store(Domain.Products.Product uploadedProduct)
        {
            _productRepository.Store(uploadedProduct);
        }

        /// <summary>
        /// Stores first and then commits the repository's unit of work, so the commit includes this
        /// product.
        /// </summary>
        public void Save(Domain.Products.Product uploadedProduct)
        {
            _productRepository.Store(uploadedProduct);
            _productRepository.UnitOfWork.Commit();
        }

        public void Delete(Domain.Products.Product product)
        {
            _productRepository.Delete(product);
        }

        public int Count(Expression<Func<Domain.Products.Product, bool>> filter)
        {
            return _productRepository.Count(filter);
        }

        /// <summary>
        /// Filters on both task id and source row id, then enumerates the whole result and keeps
        /// the last element. For example, matches with ids 4 and 9 in enumeration order yield 9. No
        /// matches yield the placeholder created before the loop.
        /// </summary>
        public Domain.Products.Product GetProductByTaskSourceRowId(int taskId, int sourceRowId)
        {
            IEnumerable<Domain.Products.Product> products = Retrieve(p => p.TaskId == taskId && p.SourceRowId == sourceRowId);

            // This is the result when the loop body never runs. It is a fresh instance and not
            // null, so callers cannot detect "no match" with a null check.
            Domain.Products.Product product = new Domain.Products.Product();
            foreach (Domain.Products.Product p in products)
            {
                product = p;
            }

            return product;
        }
    }
}
