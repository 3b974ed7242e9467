/*
 * Declares the query, paging, counting, storing and deleting operations for product Model
 * entities. ModelService implements each one by passing the call on to a model repository.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Application.Products
{
    public interface IModelService
    {
        IEnumerable<Model> Retrieve(Expression<Func<Model, bool>> filter);

        IEnumerable<Model> Retrieve<TProperty>(int offset, int limit, Func<Model, TProperty> sort, bool sortByAscending);

        IEnumerable<Model> Retrieve<TProperty>(Expression<Func<Model, bool>> filter, int offset, int limit, Func<Model, TProperty> sort, bool sortByAscending);

        Model RetrieveById(int id);

        void Store(Model productModel);

        /// <summary>
        /// In ModelService, Save also commits the repository's unit of work, while Store makes no
        /// commit call.
        /// </summary>
        void Save(Model productModel);

        void Delete(Model model);

        int Count(Expression<Func<Model, bool>> filter);
    }
}
