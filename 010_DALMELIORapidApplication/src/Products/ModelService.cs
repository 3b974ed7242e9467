/*
 * Application service for product Model entities that holds a single repository supplied through
 * the constructor. It forwards every call to that repository without adding checks or
 * transformations. Store and Delete make no commit call. Save stores the entity and then commits
 * the repository's unit of work. Callers therefore choose between Store and Save depending on
 * whether a commit should follow immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Application.Products
{
    public class ModelService : IModelService
    {
        /// <summary>
        /// Assigned only in the constructor, with no null check, so a null repository throws a
        /// NullReferenceException on the first method call.
        /// </summary>
        private IModelRepository _modelRepository;

        public ModelService(IModelRepository modelRepository)
        {
            _modelRepository = modelRepository;
        }

        public IEnumerable<Domain.Products.Model> Retrieve(Expression<Func<Domain.Products.Model, bool>> filter)
        {
            return _modelRepository.Retrieve(filter);
        }

        public IEnumerable<Domain.Products.Model> Retrieve<TProperty>(int offset, int limit, Func<Domain.Products.Model, TProperty> sort, bool sortByAscending)
        {
            return _modelRepository.Retrieve(offset, limit, sort, sortByAscending);
        }

        public IEnumerable<Domain.Products.Model> Retrieve<TProperty>(Expression<Func<Domain.Products.Model, bool>> filter, int offset, int limit, Func<Domain.Products.Model, TProperty> sort, bool sortByAscending)
        {
            return _modelRepository.Retrieve(filter, offset, limit, sort, sortByAscending);
        }

        public Domain.Products.Model RetrieveById(int id)
        {
            return _modelRepository.GetById(id);
        }

        public void Store(Domain.Products.Model productModel)
        {
            _modelRepository.Store(productModel);
        }

        /// <summary>
        /// Store runs before Commit so that the commit includes this entity. Reversing the two
        /// calls would commit before the entity reaches the repository.
        /// </summary>
        public void Save(Domain.Products.Model productModel)
        {
            _modelRepository.Store(productModel);
            _modelRepository.UnitOfWork.Commit();
        }

        /// <summary>
        /// Passes the entity to the repository's Delete and makes no commit call, unlike Save.
        /// </summary>
        public void Delete(Domain.Products.Model model)
        {
            _modelRepository.Delete(model);
        }

        public int Count(Expression<Func<Domain.Products.Model, bool>> filter)
        {
            return _modelRepository.Count(filter);
        }
    }
}
