/*
 * Application service for Specification entities that keeps one injected repository and delegates
 * each operation to it unchanged. Retrieve, RetrieveById and Count only read through the
 * repository. Store and Delete hand entities to it without committing. Save adds a commit of the
 * repository's unit of work right after storing.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DALMELIO.Rapid.Domain;
using DALMELIO.Rapid.Domain.Products;

namespace DALMELIO.Rapid.Application.Products
{
    public class SpecificationService : ISpecificationService
    {
        /// <summary>
        /// Set only by the constructor, with no null check, so a null repository fails on the first
        /// call to any method.
        /// </summary>
        private ISpecificationRepository _specRepository;

        public SpecificationService(ISpecificationRepository specRepository)
        {
            _specRepository = specRepository;
        }

        public IEnumerable<Domain.Products.Specification> Retrieve(Expression<Func<Domain.Products.Specification, bool>> filter)
        {
            return _specRepository.Retrieve(filter);
        }

        public IEnumerable<Domain.Products.Specification> Retrieve<TProperty>(int offset, int limit, Func<Domain.Products.Specification, TProperty> sort, bool sortByAscending)
        {
            return _specRepository.Retrieve(offset, limit, sort, sortByAscending);
        }

        public IEnumerable<Domain.Products.Specification> Retrieve<TProperty>(Expression<Func<Domain.Products.Specification, bool>> filter, int offset, int limit, Func<Domain.Products.Specification, TProperty> sort, bool sortByAscending)
        {
            return _specRepository.Retrieve(filter, offset, limit, sort, sortByAscending);
        }

        public Domain.Products.Specification RetrieveById(int id)
        {
            return _specRepository.GetById(id);
        }

        public void Store(Domain.Products.Specification productSpecification)
        {
            _specRepository.Store(productSpecification);
        }

        /// <summary>
        /// The order matters: Store comes first, then Commit on the repository's unit of work, so
        /// the committed changes include this specification.
        /// </summary>
        public void Save(Domain.Products.Specification productSpecification)
        {
            _specRepository.Store(productSpecification);
            _specRepository.UnitOfWork.Commit();
        }

        /// <summary>
        /// Makes no commit call. Only Save in this class commits the unit of work.
        /// </summary>
        public void Delete(Domain.Products.Specification productSpecification)
        {
            _specRepository.Delete(productSpecification);
        }

        public int Count(Expression<Func<Domain.Products.Specification, bool>> filter)
        {
            return _specRepository.Count(filter);
        }
    }
}
