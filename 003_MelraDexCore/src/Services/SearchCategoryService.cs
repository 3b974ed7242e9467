using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Web;
using Syncfusion.XlsIO;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Implementations;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Dto;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Helpers;
using MelraDex.Core.Services.Interfaces;
using SearchOption = MelraDex.Core.Data.Entities.SearchOption;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// Contains the implementations for SearchCategory related services.
    /// </summary>
    public class SearchCategoryService : ServiceBase, ISearchCategoryService
    {
        /// <summary>
        /// This is a virtual path, mapped through the current HttpContext for web calls only.
        /// </summary>
        const string FileSaveVirtualPath = "~/Platform/Excel/Temp";
        const string SearchOptionsExcelReportFolderName = "SearchOptionsExcelReport";
        const string SearchOptionsFilePrefix = "SearchOptionsList";

        /// <summary>
        /// One ProductService instance is shared by every call on this service. It supplies the
        /// Excel version and the file extension for the export.
        /// </summary>
        private readonly ProductService _productService = ServiceFactory.CreateService<ProductService>();

        /// <summary>
        /// Gets the search option.
        /// </summary>
        /// <param name="searchOptionId">The search option id.</param>
        /// <returns></returns>
        public SearchOption GetSearchOption(int searchOptionId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetById(searchOptionId);
        }

        /// <summary>
        /// Gets the search option.
        /// </summary>
        /// <param name="searchOptionName">Name of the search option.</param>
        /// <param name="searchGroupId">The search group id.</param>
        /// <returns></returns>
        public SearchOption GetSearchOption(string searchOptionName, int searchGroupId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionBySearchOptionNameAndGroupId(searchOptionName, searchGroupId);
        }

        /// <summary>
        /// Saves the search option.
        /// </summary>
        /// <param name="searchOption">The search option to save.</param>
        public void SaveSearchOption(SearchOption searchOption)
        {
            DaoFactory.CreateDao<ISearchOptionDao>().Save(searchOption);
        }

        /// <summary>
        /// Deletes the search option.
        /// </summary>
        /// <param name="searchOptionId">The search option id.</param>
        public void DeleteSearchOption(int searchOptionId)
        {
            using (var transactionScope = new System.Transactions.TransactionScope())
            {
                var searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
                var searchOptionToSearchOptionDao = DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>();
                var rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
                // The link rows that name this option as child are removed before the option row
                // itself, so no link is left pointing at a deleted option.
                searchOptionToSearchOptionDao.DeleteSearchOptionToSearchOptionByChildOptionId(searchOptionId);
                searchOptionDao.DeleteById(searchOptionId);
                // A tombstone entry is written so that data sync learns of the deletion. Because
                // it sits inside the transaction scope, the delete and the sync entry are
                // committed together or rolled back together.
                var masterDataEntry = new RapidDeletedMasterData(searchOptionId, MasterDataSyncContentType.SearchOption);
                rapidDeletedMasterDataDao.Save(masterDataEntry);
                // Without Complete the scope rolls back on Dispose. An exception thrown by any
                // step above therefore undoes all of them.
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Gets the search group.
        /// </summary>
        /// <param name="searchGroupId">The search group id.</param>
        /// <returns></returns>
        public SearchGroup GetSearchGroup(int searchGroupId)
        {
            return DaoFactory.CreateDao<ISearchGroupDao>().GetById(searchGroupId);
        }

        /// <summary>
        /// Saves the search group.
        /// </summary>
        /// <param name="searchGroup">The search group to save.</param>
        public void SaveSearchGroup(SearchGroup searchGroup)
        {
            using (var transactionScope = new System.Transactions.TransactionScope())
            {
                var searchGroupDao = DaoFactory.CreateDao<ISearchGroupDao>();
                // The group is read before saving so its stored parent can be compared with the
                // incoming one. A new group (no stored row) skips the comparison.
                var oldSearchGroup = GetSearchGroup(searchGroup.Id);
                if (oldSearchGroup != null)
                {
                    // The old link rows are dropped in two cases only: when a group that had a
                    // parent loses it, or when the group moves to a different parent. A group that
                    // gains a parent where it had none keeps its links. So does one whose parent
                    // id is unchanged.
                    if (oldSearchGroup.ParentSearchGroupId.HasValue && !searchGroup.ParentSearchGroupId.HasValue ||
                        oldSearchGroup.ParentSearchGroupId.HasValue && searchGroup.ParentSearchGroupId.HasValue && searchGroup.ParentSearchGroupId.Value != oldSearchGroup.ParentSearchGroupId.Value)
                    {
                        // The old group's id is used, so the link rows removed belong to the
                        // options of this group as a child. This happens inside the same
                        // transaction as the save, so either both take effect or neither does.
                        DeleteSearchOptionToSearchOptionByChildOptionIdBySearchGroupId(oldSearchGroup.Id);
                    }
                }
                searchGroupDao.Save(searchGroup);
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Deletes the search group.
        /// </summary>
        /// <param name="searchGroupId">The search group id.</param>
        public void DeleteSearchGroup(int searchGroupId)
        {
            using (var transactionScope = new System.Transactions.TransactionScope())
            {
                var searchOptionToSearchOptionDao = DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>();
                var searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
                var searchGroupDao = DaoFactory.CreateDao<ISearchGroupDao>();
                var rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
                // Each option is handled one by one before the bulk delete. After
                // DeleteSearchOptionsBySearchGroupId has run, the ids could no longer be
                // enumerated for their link rows and tombstones.
                foreach (var op in GetSearchOptionsBySearchGroupId(searchGroupId))
                {
                    searchOptionToSearchOptionDao.DeleteSearchOptionToSearchOptionByChildOptionId(op.Id);
                    rapidDeletedMasterDataDao.Save(new RapidDeletedMasterData(op.Id, MasterDataSyncContentType.SearchOption));
                }
                // Options go before the group, and the group's own tombstone comes last. All of it
                // runs in one transaction, so sync sees either the whole group removal or none of
                // it.
                searchOptionDao.DeleteSearchOptionsBySearchGroupId(searchGroupId);
                searchGroupDao.DeleteById(searchGroupId);
                var masterDataEntry = new RapidDeletedMasterData(searchGroupId, MasterDataSyncContentType.SearchGroup);
                rapidDeletedMasterDataDao.Save(masterDataEntry);
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Gets the search option to search option.
        /// </summary>
        /// <param name="searchOptionToSearchOptionId">The search option to search option id.</param>
        /// <returns></returns>
        public SearchOptionToSearchOption GetSearchOptionToSearchOption(int searchOptionToSearchOptionId)
        {
            return DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>().GetById(searchOptionToSearchOptionId);
        }

        /// <summary>
        /// Saves the search option to search option.
        /// </summary>
        /// <param name="searchOptionToSearchOption">The search option to search option.</param>
        public void SaveSearchOptionToSearchOption(SearchOptionToSearchOption searchOptionToSearchOption)
        {
            DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>().Save(searchOptionToSearchOption);
        }

        /// <summary>
        /// Deletes the search option to search option.
        /// </summary>
        /// <param name="searchOptionToSearchOptionId">The search option to search option id.</param>
        public void DeleteSearchOptionToSearchOption(int searchOptionToSearchOptionId)
        {
            DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>().DeleteById(searchOptionToSearchOptionId);
        }

        /// <summary>
        /// Gets the category search group.
        /// </summary>
        /// <param name="categorySearchGroupId">The category search group id.</param>
        /// <returns></returns>
        public CategorySearchGroup GetCategorySearchGroup(int categorySearchGroupId)
        {
            return DaoFactory.CreateDao<ICategorySearchGroupDao>().GetById(categorySearchGroupId);
        }

        /// <summary>
        /// Saves the category search group.
        /// </summary>
        /// <param name="categorySearchGroup">The category search group.</param>
        public void SaveCategorySearchGroup(CategorySearchGroup categorySearchGroup)
        {
            DaoFactory.CreateDao<ICategorySearchGroupDao>().Save(categorySearchGroup);
        }

        /// <summary>
        /// Deletes the category search group.
        /// </summary>
        /// <param name="categorySearchGroupId">The category search group id.</param>
        public void DeleteCategorySearchGroup(int categorySearchGroupId)
        {
            DaoFactory.CreateDao<ICategorySearchGroupDao>().DeleteById(categorySearchGroupId);
        }

        /// <summary>
        /// Gets the product search option.
        /// </summary>
        /// <param name="productSearchOptionId">The product search option id.</param>
        /// <returns></returns>
        public ProductSearchOption GetProductSearchOption(int productSearchOptionId)
        {
            return DaoFactory.CreateDao<IProductSearchOptionDao>().GetById(productSearchOptionId);
        }

        /// <summary>
        /// Saves the product search option.
        /// </summary>
        /// <param name="productSearchOption">The product search option.</param>
        public void SaveProductSearchOption(ProductSearchOption productSearchOption)
        {
            DaoFactory.CreateDao<IProductSearchOptionDao>().Save(productSearchOption);
        }

        /// <summary>
        /// Saves the product search option.
        /// </summary>
        /// <param name="productSearchOption">The product search option.</param>
        /// <param name="contentModified">The content modified.</param>
        public void SaveProductSearchOption(ProductSearchOption productSearchOption, bool contentModified)
        {
            DaoFactory.CreateDao<IProductSearchOptionDao>().SaveWithContentModifiedStatus(productSearchOption, contentModified);
        }

        /// <summary>
        /// Deletes the product search option.
        /// </summary>
        /// <param name="productSearchOptionId">The product search option id.</param>
        public void DeleteProductSearchOption(int productSearchOptionId)
        {
            DaoFactory.CreateDao<IProductSearchOptionDao>().DeleteById(productSearchOptionId);
        }

        /// <summary>
        /// Deletes the category search groups by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        public void DeleteCategorySearchGroupsByCategoryId(int categoryId)
        {
            DaoFactory.CreateDao<ICategorySearchGroupDao>().DeleteCategorySearchGroupsByCategoryId(categoryId);
        }

        /// <summary>
        /// Deletes the category search groups by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteCategorySearchGroupsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ICategorySearchGroupDao>().DeleteCategorySearchGroupsBySiteId(siteId);
        }

        /// <summary>
        /// Deletes the product search options by product id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        public void DeleteProductSearchOptionsByProductId(int productId)
        {
            DaoFactory.CreateDao<IProductSearchOptionDao>().DeleteProductSearchOptionsByProductId(productId);
        }

        /// <summary>
        /// Deletes the product search options by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteProductSearchOptionsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IProductSearchOptionDao>().DeleteProductSearchOptionsBySiteId(siteId);
        }

        /// <summary>
        /// Gets the search groups by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public SearchGroupCollection GetSearchGroupsBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<ISearchGroupDao>().GetSearchGroupsBySiteId(siteId);
        }

        /// <summary>
        /// Gets the search groups by site id with paging.
        /// </summary>
        /// <param name="siteId">Site id to get all the search groups.</param>
        /// <param name="searchGroupId">The search group id.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="endIndex">End index.</param>
        /// <returns>Collection of 'SearchGroup' entity.</returns>
        public SearchGroupCollection GetSearchGroupsBySiteIdWithPaging(int siteId, int? searchGroupId, string searchText, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<ISearchGroupDao>().GetSearchGroupsBySiteIdWithPaging(siteId, searchGroupId, searchText, startIndex, endIndex);

        }

        /// <summary>
        /// Gets the search groups by parent search group id.
        /// </summary>
        /// <param name="parentGroupId">The parent group id.</param>
        /// <returns></returns>
        public SearchGroupCollection GetSearchGroupsByParentSearchGroupId(int parentGroupId)
        {
            return DaoFactory.CreateDao<ISearchGroupDao>().GetSearchGroupsByParentSearchGroupId(parentGroupId);
        }

        /// <summary>
        /// Gets the category search groups by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public CategorySearchGroupCollection GetCategorySearchGroupsByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<ICategorySearchGroupDao>().GetCategorySearchGroupsByCategoryId(categoryId);
        }

        /// <summary>
        /// Deletes the search groups by parent search group id.
        /// </summary>
        /// <param name="parentGroupId">The parent group id.</param>
        public void DeleteSearchGroupsByParentSearchGroupId(int parentGroupId)
        {
            var searchGroupDao = DaoFactory.CreateDao<ISearchGroupDao>();
            IRapidDeletedMasterDataDao rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
            foreach (SearchGroup searchGroup in searchGroupDao.GetSearchGroupsByParentSearchGroupId(parentGroupId))
            {
                var masterDataEntry = new RapidDeletedMasterData(searchGroup.Id, MasterDataSyncContentType.SearchGroup);
                rapidDeletedMasterDataDao.Save(masterDataEntry);
            }
            searchGroupDao.DeleteSearchGroupsByParentSearchGroupId(parentGroupId);
        }

        /// <summary>
        /// Deletes the search groups by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteSearchGroupsBySiteId(int siteId)
        {
            var searchGroupDao = DaoFactory.CreateDao<ISearchGroupDao>();
            var rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
            foreach (SearchGroup searchGroup in searchGroupDao.GetSearchGroupsBySiteId(siteId))
            {
                var masterDataEntry = new RapidDeletedMasterData(searchGroup.Id, MasterDataSyncContentType.SearchGroup);
                rapidDeletedMasterDataDao.Save(masterDataEntry);
            }
            searchGroupDao.DeleteSearchGroupsBySiteId(siteId);
        }

        /// <summary>
        /// Gets the search options by search group id.
        /// </summary>
        /// <param name="groupId">The groupId.</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsBySearchGroupId(int groupId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsBySearchGroupId(groupId);
        }

        /// <summary>
        /// Gets the search options by search group id and vendor ids.
        /// Retrieves all the search options of a passed search group id and the passed vendor ids.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        /// <param name="vendorIds">The vendor ids.</param>
        /// <returns>Returns a collection of search options</returns>
        public SearchOptionCollection GetSearchOptionsBySearchGroupIdVendorIds(int groupId, string vendorIds)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsBySearchGroupIdVendorIds(groupId, vendorIds);
        }

        /// <summary>
        /// Gets the search options by guided browse search group id.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The GuidedBrowseSearchGroup Id.</param>
        /// <returns></returns>
        public SearchOptionCollection GetGuidedBrowseSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetGuidedBrowseSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroupId);
        }

        /// <summary>
        /// Gets the search options associated with any products of a given category and search group.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="groupId">The group id.</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsWithAssociatedProducts(int categoryId, int groupId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsWithAssociatedProducts(categoryId, groupId);
        }

        /// <summary>
        /// Gets the search options by search group id.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="endIndex">End index.</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsBySearchGroupIdWithPaging(int groupId, string searchText, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsBySearchGroupIdWithPaging(groupId, searchText, startIndex, endIndex);
        }

        /// <summary>
        /// Gets all the search options with name matching 'SearchText' and not containing Option ID 'SearchOptionId.'
        /// </summary>
        /// <param name="groupId">Search group Id to get all the search options.</param>
        /// <param name="searchText">Search option name to filter.</param>
        /// <param name="searchOptionId">Search option Id to be filtered.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="endIndex">End index.</param>
        /// <returns>A collection of search options.</returns>
        public SearchOptionCollection GetSearchOptionsBySearchGroupIdSearchOptionNameOptionIdWithPaging(int groupId, string searchText, int searchOptionId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsBySearchGroupIdSearchOptionNameOptionIdWithPaging(groupId, searchText, searchOptionId, startIndex, endIndex);
        }

        /// <summary>
        /// Gets the search options by site id with paging.
        /// </summary>
        /// <param name="siteId">Site id.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="startIndex">Start index.</param>
        /// <param name="endIndex">End index.</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsBySiteIdWithPaging(int siteId, string searchText, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsBySiteIdWithPaging(siteId, searchText, startIndex, endIndex);
        }

        /// <summary>
        /// Gets the search options by parent option id.
        /// </summary>
        /// <param name="parentOptionId">The parent option id.</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsByParentOptionId(int parentOptionId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsByParentOptionId(parentOptionId);
        }

        /// <summary>
        /// Deletes the search options by search group id.
        /// </summary>
        /// <param name="groupId">The group id.</param>
        public void DeleteSearchOptionsBySearchGroupId(int groupId)
        {
            IRapidDeletedMasterDataDao rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
            foreach (SearchOption searchOption in GetSearchOptionsBySearchGroupId(groupId))
            {
                var masterDataEntry = new RapidDeletedMasterData(searchOption.Id, MasterDataSyncContentType.SearchOption);
                rapidDeletedMasterDataDao.Save(masterDataEntry);
            }
            DaoFactory.CreateDao<ISearchOptionDao>().DeleteSearchOptionsBySearchGroupId(groupId);
        }

        /// <summary>
        /// Deletes the search options by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteSearchOptionsBySiteId(int siteId)
        {
            IRapidDeletedMasterDataDao rapidDeletedMasterDataDao = DaoFactory.CreateDao<IRapidDeletedMasterDataDao>();
            foreach (SearchGroup searchGroup in GetSearchGroupsBySiteId(siteId))
            {
                foreach (SearchOption searchOption in GetSearchOptionsBySearchGroupId(searchGroup.Id))
                {
                    var masterDataEntry = new RapidDeletedMasterData(searchOption.Id, MasterDataSyncContentType.SearchOption);
                    rapidDeletedMasterDataDao.Save(masterDataEntry);
                }
            }
            DaoFactory.CreateDao<ISearchOptionDao>().DeleteSearchOptionsBySiteId(siteId);
        }

        /// <summary>
        /// Deletes the search option to search option by parent option id and child option id.
        /// </summary>
        /// <param name="parentOptionId">The parent option id.</param>
        /// <param name="childOptionId">The child option id.</param>
        public void DeleteSearchOptionToSearchOptionByParentAndChildOptionId(int parentOptionId, int childOptionId)
        {
            DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>().DeleteSearchOptionToSearchOptionByParentAndChildOptionId(parentOptionId, childOptionId);
        }

        /// <summary>
        /// Deletes the search option to search option entries.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteSearchOptionToSearchOptionsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>().DeleteSearchOptionToSearchOptionsBySiteId(siteId);
        }

        /// <summary>
        /// Deletes the search option entries by child option id.
        /// </summary>
        /// <param name="childOptionId">The child option id.</param>
        public void DeleteSearchOptionToSearchOptionByChildOptionId(int childOptionId)
        {
            DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>().DeleteSearchOptionToSearchOptionByChildOptionId(childOptionId);
        }

        /// <summary>
        /// Deletes the search option entries by search group id.
        /// </summary>
        /// <param name="searchGroupId">The search group id.</param>
        public void DeleteSearchOptionToSearchOptionByChildOptionIdBySearchGroupId(int searchGroupId)
        {
            DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>().DeleteSearchOptionToSearchOptionByChildOptionIdBySearchGroupId(searchGroupId);
        }

        /// <summary>
        /// Gets the search option to search options entries by child option id.
        /// </summary>
        /// <param name="childOptionId">The child option id.</param>
        /// <returns></returns>
        public SearchOptionToSearchOptionCollection GetSearchOptionToSearchOptionsByChildOptionId(int childOptionId)
        {
            return DaoFactory.CreateDao<ISearchOptionToSearchOptionDao>().GetSearchOptionToSearchOptionsByChildOptionId(childOptionId);
        }

        /// <summary>
        /// Gets the category search aspect.
        /// </summary>
        /// <param name="categorySearchAspectId">The category search aspect id.</param>
        /// <returns></returns>
        public CategorySearchAspect GetCategorySearchAspect(int categorySearchAspectId)
        {
            return DaoFactory.CreateDao<ICategorySearchAspectDao>().GetById(categorySearchAspectId);
        }

        /// <summary>
        /// Saves the category search aspect.
        /// </summary>
        /// <param name="categorySearchAspect">The category search aspect.</param>
        public void SaveCategorySearchAspect(CategorySearchAspect categorySearchAspect)
        {
            DaoFactory.CreateDao<ICategorySearchAspectDao>().Save(categorySearchAspect);
        }

        /// <summary>
        /// Deletes the category search aspect.
        /// </summary>
        /// <param name="categorySearchAspectId">The category search aspect id.</param>
        public void DeleteCategorySearchAspect(int categorySearchAspectId)
        {
            DaoFactory.CreateDao<ICategorySearchAspectDao>().DeleteById(categorySearchAspectId);
        }

        /// <summary>
        /// Gets the category search aspect content.
        /// </summary>
        /// <param name="categorySearchAspectContentId">The category search aspect content id.</param>
        /// <returns></returns>
        public CategorySearchAspectContent GetCategorySearchAspectContent(int categorySearchAspectContentId)
        {
            return DaoFactory.CreateDao<ICategorySearchAspectContentDao>().GetById(categorySearchAspectContentId);
        }

        /// <summary>
        /// Saves the category search aspect content.
        /// </summary>
        /// <param name="categorySearchAspectContent">The category search aspect content.</param>
        public void SaveCategorySearchAspectContent(CategorySearchAspectContent categorySearchAspectContent)
        {
            DaoFactory.CreateDao<ICategorySearchAspectContentDao>().Save(categorySearchAspectContent);
        }

        /// <summary>
        /// Deletes the category search aspect content.
        /// </summary>
        /// <param name="categorySearchAspectContentId">The category search aspect content id.</param>
        public void DeleteCategorySearchAspectContent(int categorySearchAspectContentId)
        {
            DaoFactory.CreateDao<ICategorySearchAspectContentDao>().DeleteById(categorySearchAspectContentId);
        }

        /// <summary>
        /// Gets the search aspects by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public CategorySearchAspectCollection GetSearchAspectsByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<ICategorySearchAspectDao>().GetSearchAspectsByCategoryId(categoryId);
        }

        /// <summary>
        /// Deletes the search aspects by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        public void DeleteSearchAspectsByCategoryId(int categoryId)
        {
            DaoFactory.CreateDao<ICategorySearchAspectDao>().DeleteSearchAspectsByCategoryId(categoryId);
        }

        /// <summary>
        /// Deletes the search aspects by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteSearchAspectsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ICategorySearchAspectDao>().DeleteSearchAspectsBySiteId(siteId);
        }

        /// <summary>
        /// Gets the search aspect contents by search aspect id.
        /// </summary>
        /// <param name="searchAspectId">The search aspect id.</param>
        /// <returns></returns>
        public CategorySearchAspectContentCollection GetSearchAspectContentsBySearchAspectId(int searchAspectId)
        {
            return DaoFactory.CreateDao<ICategorySearchAspectContentDao>().GetSearchAspectContentsBySearchAspectId(searchAspectId);
        }

        /// <summary>
        /// Deletes the search aspect contents by search aspect id.
        /// </summary>
        /// <param name="searchAspectId">The search aspect id.</param>
        public void DeleteSearchAspectContentsBySearchAspectId(int searchAspectId)
        {
            DaoFactory.CreateDao<ICategorySearchAspectContentDao>().DeleteSearchAspectContentsBySearchAspectId(searchAspectId);
        }

        /// <summary>
        /// Deletes the search aspect contents by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteSearchAspectContentsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ICategorySearchAspectContentDao>().DeleteSearchAspectContentsBySiteId(siteId);
        }

        /// <summary>
        /// Gets the search aspect information.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public CategorySearchAspectInformationCollection GetSearchAspectInformation(int categoryId)
        {
            CategorySearchAspectInformationCollection categorySearchAspectInformationCollection = new CategorySearchAspectInformationCollection();
            // For each aspect of the category the contents are loaded with a separate query, one
            // per aspect.
            foreach (CategorySearchAspect categorySearchAspect in GetSearchAspectsByCategoryId(categoryId))
            {
                CategorySearchAspectInformation categorySearchAspectInformation = new CategorySearchAspectInformation();
                categorySearchAspectInformation.CategorySearchAspect = categorySearchAspect;
                categorySearchAspectInformation.Contents.AddRange(GetSearchAspectContentsBySearchAspectId(categorySearchAspect.Id));

                categorySearchAspectInformationCollection.Add(categorySearchAspectInformation);
            }

            return categorySearchAspectInformationCollection;
        }

        /// <summary>
        /// Is browsable Category
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public bool IsBrowsableCategory(int categoryId)
        {
            bool isBrowsableCategory = false;
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            Category category = categoryService.GetById(categoryId);
            // A category that is not itself a search category is replaced by its associated search
            // category, taken from the AssociateSearchCategoryId parameter. A missing or
            // non-numeric parameter keeps the original category.
            if (!category.IsSearchCategory)
            {
                CategoryParameter associatedSearchCategoryParameter = categoryService.GetCategoryParameter(category.Id, ParameterType.AssociateSearchCategoryId);
                int associatedSearchCategoryId = 0;
                if ((associatedSearchCategoryParameter != null) && Int32.TryParse(associatedSearchCategoryParameter.ParameterValue, out associatedSearchCategoryId))
                {
                    category = categoryService.GetById(associatedSearchCategoryId);
                }
            }

            // A category counts as browsable only when it, or its associated search category, has
            // at least one guided browse.
            if (GetGuidedBrowsesByCategoryId(category.Id).Count > 0)
            {
                isBrowsableCategory = true;
            }

            return isBrowsableCategory;
        }

        /// <summary>
        /// Gets the browse search information.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="numberOfResults">The number of results.</param>
        /// <param name="mainIndexSelection">The main index selection.</param>
        /// <param name="guidedBrowseSearchGroup">The guided browse search group.</param>
        /// <param name="selectedSearchOptionId">The selected search option id.</param>
        /// <param name="considerShowInMatrixSetting">ShowInMatrix flag is considered or not?</param>
        /// <returns></returns>
        public BrowseSearchOptionInformationCollection GetBrowseSearchInformation(int categoryId, int numberOfResults, string mainIndexSelection, GuidedBrowseSearchGroup guidedBrowseSearchGroup, int selectedSearchOptionId, bool considerShowInMatrixSetting)
        {
            BrowseSearchOptionInformationCollection browseSearchInformation = new BrowseSearchOptionInformationCollection();

            SearchOptionCollection searchOptionCollection = new SearchOptionCollection();

            ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
            // When IncludeAllOptions is set, options come from the whole search group by
            // SearchGroupId. Otherwise only the options chosen for this guided browse group are
            // used, keyed by its own Id. This same split repeats in every guided browse method
            // below.
            if (guidedBrowseSearchGroup.IncludeAllOptions)
            {
                searchOptionCollection = searchOptionDao.GetBoundarySearchOptions(categoryId, guidedBrowseSearchGroup.SearchGroupId, numberOfResults, mainIndexSelection, selectedSearchOptionId, considerShowInMatrixSetting);
            }
            else
            {
                searchOptionCollection = searchOptionDao.GetGuidedBrowseBoundarySearchOptions(categoryId, guidedBrowseSearchGroup.Id, numberOfResults, mainIndexSelection, selectedSearchOptionId, considerShowInMatrixSetting);
            }
            int pageIndex = 0;
            // The options from the DAO are read as begin/end pairs, one pair per browse page. For
            // example, 5 options give 3 pages: (0,1), (2,3) and (4,4). An odd trailing option is
            // used as both begin and end. An empty list gives an empty collection.
            for (int i = 0; i < searchOptionCollection.Count; i += 2)
            {
                BrowseSearchOptionInformation browseSearchOptionInformation = new BrowseSearchOptionInformation();
                // PageIndex counts pairs from 0, so it equals i / 2.
                browseSearchOptionInformation.PageIndex = pageIndex;
                browseSearchOptionInformation.ResultsPerPage = numberOfResults;
                browseSearchOptionInformation.SelectedBrowseIndex = mainIndexSelection;
                browseSearchOptionInformation.SearchGroupId = guidedBrowseSearchGroup.SearchGroupId;
                browseSearchOptionInformation.BeginSearchOption = searchOptionCollection[i];
                if (searchOptionCollection.Count <= (i + 1))
                {
                    browseSearchOptionInformation.EndSearchOption = searchOptionCollection[i];
                }
                else
                {
                    browseSearchOptionInformation.EndSearchOption = searchOptionCollection[i + 1];
                }

                browseSearchInformation.Add(browseSearchOptionInformation);

                pageIndex++;
            }

            return browseSearchInformation;
        }

        /// <summary>
        /// Gets the guided browse search information.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="numberOfResults">The number of results.</param>
        /// <param name="mainIndexSelection">The main index selection.</param>
        /// <param name="guidedBrowseSearchGroup">The guided browse search group.</param>
        /// <param name="selectedSearchOptionIds">The selected search option ids in the query string.</param>
        /// <param name="considerShowInMatrixSetting">ShowInMatrix flag is considered or not?</param>
        /// <returns></returns>
        public BrowseSearchOptionInformationCollection GetFixedGuidedBrowseSearchInformation(int categoryId, int numberOfResults, string mainIndexSelection, GuidedBrowseSearchGroup guidedBrowseSearchGroup, string selectedSearchOptionIds, bool considerShowInMatrixSetting)
        {
            BrowseSearchOptionInformationCollection browseSearchInformation = new BrowseSearchOptionInformationCollection();

            SearchOptionCollection searchOptionCollection = new SearchOptionCollection();

            ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
            if (guidedBrowseSearchGroup.IncludeAllOptions)
            {
                searchOptionCollection = searchOptionDao.GetAllFixedGuidedBrowseBoundarySearchOptions(categoryId, guidedBrowseSearchGroup.SearchGroupId, numberOfResults, mainIndexSelection, selectedSearchOptionIds, considerShowInMatrixSetting);
            }
            else
            {
                searchOptionCollection = searchOptionDao.GetFixedGuidedBrowseBoundarySearchOptions(categoryId, guidedBrowseSearchGroup.Id, numberOfResults, mainIndexSelection, selectedSearchOptionIds, considerShowInMatrixSetting);
            }
            int pageIndex = 0;
            // The pairing is the same as in GetBrowseSearchInformation. For example, 3 options
            // give the pairs (0,1) and (2,2).
            for (int i = 0; i < searchOptionCollection.Count; i += 2)
            {
                BrowseSearchOptionInformation browseSearchOptionInformation = new BrowseSearchOptionInformation();
                browseSearchOptionInformation.PageIndex = pageIndex;
                browseSearchOptionInformation.ResultsPerPage = numberOfResults;
                browseSearchOptionInformation.SelectedBrowseIndex = mainIndexSelection;
                browseSearchOptionInformation.SearchGroupId = guidedBrowseSearchGroup.SearchGroupId;
                browseSearchOptionInformation.BeginSearchOption = searchOptionCollection[i];
                if (searchOptionCollection.Count <= (i + 1))
                {
                    browseSearchOptionInformation.EndSearchOption = searchOptionCollection[i];
                }
                else
                {
                    browseSearchOptionInformation.EndSearchOption = searchOptionCollection[i + 1];
                }

                browseSearchInformation.Add(browseSearchOptionInformation);

                pageIndex++;
            }

            return browseSearchInformation;
        }

        /// <summary>
        /// Gets the guided browse options.
        /// </summary>
        /// <param name="guidedBrowseSearchGroup">The guided browse search group.</param>
        /// <returns></returns>
        public SearchOptionCollection GetGuidedBrowseOptions(GuidedBrowseSearchGroup guidedBrowseSearchGroup)
        {
            SearchOptionCollection searchOptionCollection = new SearchOptionCollection();

            // All options of the search group or only the chosen ones, as selected by
            // IncludeAllOptions.
            if (guidedBrowseSearchGroup.IncludeAllOptions)
            {
                searchOptionCollection = GetSearchOptionsBySearchGroupId(guidedBrowseSearchGroup.SearchGroupId);
            }
            else
            {
                searchOptionCollection = GetGuidedBrowseSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroup.Id);
            }

            return searchOptionCollection;
        }

        /// <summary>
        /// Method to fetch SearchOptions for a segment
        /// </summary>
        /// <param name="categoryId"></param>
        /// <param name="numberOfResults"></param>
        /// <param name="mainIndexSelection"></param>
        /// <param name="segmentPageIndex"></param>
        /// <param name="guidedBrowseSearchGroup"></param>
        /// <param name="selectedSearchOptionId"></param>
        /// <param name="considerShowInMatrixSetting">ShowInMatrix flag is considered or not?</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsSegment(int categoryId, int numberOfResults, string mainIndexSelection, int segmentPageIndex, GuidedBrowseSearchGroup guidedBrowseSearchGroup, int selectedSearchOptionId, bool considerShowInMatrixSetting)
        {
            // The segment window is 1-based and inclusive. For example, numberOfResults 20 and
            // segmentPageIndex 2 give 41 to 60, and page 0 gives 1 to 20.
            int startIndex = numberOfResults * segmentPageIndex + 1;
            int endIndex = startIndex + numberOfResults - 1;
            ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
            SearchOptionCollection searchOptionCollection = new SearchOptionCollection();
            if (guidedBrowseSearchGroup.IncludeAllOptions)
            {
                searchOptionCollection = searchOptionDao.GetSearchOptionsSegment(categoryId, guidedBrowseSearchGroup.SearchGroupId, numberOfResults, mainIndexSelection, startIndex, endIndex, selectedSearchOptionId, considerShowInMatrixSetting);
            }
            else
            {
                searchOptionCollection = searchOptionDao.GetGuidedBrowseSearchOptionsSegment(categoryId, guidedBrowseSearchGroup.Id, numberOfResults, mainIndexSelection, startIndex, endIndex, selectedSearchOptionId, considerShowInMatrixSetting);
            }

            return searchOptionCollection;
        }

        /// <summary>
        /// Gets the Secondary Search Options filtered by Primary Options.
        /// </summary>
        /// <param name="categoryId">Category ID.</param>
        /// <param name="primaryOptions">Comma separated value of Primary Options.</param>
        /// <param name="secondaryOptions">Comma separated value of Secondary Options.</param>
        /// <param name="considerShowInMatrixSetting">ShowInMatrix flag is considered or not?</param>
        /// <returns>Returns the Secondary Options which are associated to the Primary Options.</returns>
        public SearchOptionCollection GetSecondarySearchOptionsFilteredByPrimaryOptions(int categoryId, string primaryOptions, string secondaryOptions, bool considerShowInMatrixSetting)
        { 
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSecondarySearchOptionsFilteredByPrimaryOptions(categoryId, primaryOptions, secondaryOptions, considerShowInMatrixSetting);
        }

        /// <summary>
        /// Gets the fixed guided browse all segment search group search options.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="searchGroupId">The search group id.</param>
        /// <param name="selectedOptions">The selected search options.</param>
        /// <returns>Returns collection of Search Options.</returns>
        public SearchOptionCollection GetFixedGuidedBrowseAllSegmentSearchGroupSearchOptions(int categoryId, int searchGroupId, string selectedOptions)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetFixedGuidedBrowseAllSegmentSearchGroupSearchOptions(categoryId, searchGroupId, selectedOptions);
        }

        /// <summary>
        /// Gets the fixed guided browse all segment guided browse search group search options.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="guidedBrowseSearchGroupId">The guided browse search group id.</param>
        /// <param name="selectedOptions">The selected search options.</param>
        /// <returns></returns>
        public SearchOptionCollection GetFixedGuidedBrowseAllSegmentGuidedBrowseSearchGroupSearchOptions(int categoryId, int guidedBrowseSearchGroupId, string selectedOptions)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetFixedGuidedBrowseAllSegmentGuidedBrowseSearchGroupSearchOptions(categoryId, guidedBrowseSearchGroupId, selectedOptions);
        }

        /// <summary>
        /// Gets the common child options by parent option id search group id list.
        /// </summary>
        /// <param name="parentOptionIdList">The parent option id list.</param>
        /// <param name="searchGroupId">The search group id.</param>
        /// <returns>Returns a collection of search options.</returns>
        public SearchOptionCollection GetCommonChildOptionsByParentOptionIdSearchGroupIdList(string parentOptionIdList, int searchGroupId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetCommonChildOptionsByParentOptionIdSearchGroupIdList(parentOptionIdList, searchGroupId);
        }

        /// <summary>
        /// Gets the common child options by parent option id category search group id list.
        /// </summary>
        /// <param name="parentOptionIdList">The parent option id list.</param>
        /// <param name="categorySearchGroupId">The Category Search Group Id.</param>
        /// <returns>Returns a collection of search options.</returns>
        public SearchOptionCollection GetCommonChildOptionsByParentOptionIdCategorySearchGroupIdList(string parentOptionIdList, int categorySearchGroupId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetCommonChildOptionsByParentOptionIdCategorySearchGroupIdList(parentOptionIdList, categorySearchGroupId);
        }

        /// <summary>
        /// Get Product Search Options By Category Search Group Id and Category Id
        /// </summary>
        /// <param name="searchGroupId">The SearchGroup Id.</param>
        /// <param name="categoryId">The Category Id.</param>
        /// <returns></returns>
        public ProductSearchOptionCollection GetProductSearchOptionsByCategorySearchGroupId(int searchGroupId, int categoryId)
        {
            return DaoFactory.CreateDao<IProductSearchOptionDao>().GetProductSearchOptionsByCategorySearchGroupId(searchGroupId, categoryId);
        }

        /// <summary>
        /// Gets the search groups by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public SearchGroupCollection GetSearchGroupsByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<ISearchGroupDao>().GetSearchGroupsByCategoryId(categoryId);
        }

        /// <summary>
        /// Builds the name of the category.
        /// </summary>
        /// <param name="namingRule">The naming rule.</param>
        /// <param name="searchOptions">The search options.</param>
        /// <returns></returns>
        public string BuildCategoryName(string namingRule, SearchOptionCollection searchOptions)
        {
            CategoryNameGenerator categoryNameGenerator = new CategoryNameGenerator();
            return categoryNameGenerator.BuildCategoryName(namingRule, searchOptions);
        }

        /// <summary>
        /// Builds the guided browse link title.
        /// </summary>
        /// <param name="guidedBrowseInfo">The guided browse information entity.</param>
        /// <param name="searchOptions">The search options.</param>
        /// <returns></returns>
        public string BuildGuidedBrowseLinkTitle(GuidedBrowseInformation guidedBrowseInfo, SearchOptionCollection searchOptions)
        {
            CategoryNameGenerator categoryNameGenerator = new CategoryNameGenerator();
            return categoryNameGenerator.BuildGuidedBrowseLinkTitle(guidedBrowseInfo.GuidedBrowseSearchGroups, searchOptions, guidedBrowseInfo.GuidedBrowse.NamingRule);
        }

        /// <summary>
        /// Builds the fixed guided browse link title.
        /// </summary>
        /// <param name="fixedGuidedBrowseInfo">The guided browse information.</param>
        /// <param name="searchOptions">The search options.</param>
        /// <returns></returns>
        public string BuildFixedGuidedBrowseLinkTitle(FixedGuidedBrowseInformation fixedGuidedBrowseInfo, SearchOptionCollection searchOptions,bool primaryLevel)
        {
            CategoryNameGenerator categoryNameGenerator = new CategoryNameGenerator();
            string Title = string.Empty;
            // The secondary naming rule is used only below the primary level, and only when it is
            // set. Otherwise the main NamingRule applies.
            if(primaryLevel || string.IsNullOrEmpty(fixedGuidedBrowseInfo.FixedGuidedBrowse.SecondaryNamingRule))
                Title = categoryNameGenerator.BuildGuidedBrowseLinkTitle(fixedGuidedBrowseInfo.GuidedBrowseSearchGroups, searchOptions, fixedGuidedBrowseInfo.FixedGuidedBrowse.NamingRule);
            else
                Title=categoryNameGenerator.BuildGuidedBrowseLinkTitle(fixedGuidedBrowseInfo.GuidedBrowseSearchGroups, searchOptions, fixedGuidedBrowseInfo.FixedGuidedBrowse.SecondaryNamingRule);
            // Prefix, title and suffix are joined with single spaces, and Trim removes the outer
            // spaces left by an empty prefix or suffix. For example, "" + " " + "Red Shoes" + " "
            // + "" gives "Red Shoes". An empty title with both parts set gives "Pre  Suf" with two
            // inner spaces.
            return (fixedGuidedBrowseInfo.FixedGuidedBrowse.Prefix + " " + Title+" " + fixedGuidedBrowseInfo.FixedGuidedBrowse.Suffix).Trim();
        }

        /// <summary>
        /// Builds the matrix title.
        /// </summary>
        /// <param name="namingRule">The naming rule.</param>
        /// <param name="category">The category.</param>
        /// <param name="searchOptions">The search options.</param>
        /// <param name="vendorCollection">The vendor collection.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="searchAspectId">The search aspect id.</param>
        /// <param name="displaySearchText">When its true, search text would be shown in the match title</param>
        /// <returns>Title</returns>
        public string BuildMatrixTitle(string namingRule, Category category, SearchOptionCollection searchOptions, VendorCollection vendorCollection, string searchText, int searchAspectId, bool displaySearchText)
        {
            CategoryNameGenerator categoryNameGenerator = new CategoryNameGenerator();
            return categoryNameGenerator.BuildMatrixTitle(namingRule, category, searchOptions, vendorCollection, searchText, searchAspectId, displaySearchText);
        }

        /// <summary>
        /// Gets the search category title.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="searchOptionIds">The search option ids.</param>
        /// <param name="searchAspectId">The search aspect id.</param>
        /// <param name="filterVendorIds">The filter vendor ids.</param>
        /// <param name="appendVendorNames">When its false, vendor names are not appended to search category title</param>
        /// <returns></returns>
        public string GetSearchCategoryTitle(int categoryId, string searchText, string searchOptionIds, int searchAspectId, string filterVendorIds, bool appendVendorNames = true)
        {
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            var title = string.Empty;
            Category searchCategory = categoryService.GetById(categoryId);
            if (searchCategory.AutoGenerated)
            {
                title = searchCategory.Name;
            }

            if (string.IsNullOrEmpty(title))
            {
                CategoryParameter smartSearchDefaultParameter = categoryService.GetCategoryParameter(searchCategory.Id, ParameterType.SearchPanelDefaultTitle);
                if (smartSearchDefaultParameter != null && !string.IsNullOrEmpty(smartSearchDefaultParameter.ParameterValue))
                {
                    title = smartSearchDefaultParameter.ParameterValue;
                }
                else
                {
                    title = searchCategory.Name;
                }
            }

            // A matrix title replaces the default only when option ids or search text are given.
            // Otherwise the plain title from above is returned.
            if (!string.IsNullOrEmpty(searchOptionIds) || !string.IsNullOrEmpty(searchText))
            {
                // The option ids are resolved in a single call, even when only search text was
                // given.
                SearchOptionCollection searchOptionCollection = GetSearchOptions(searchOptionIds);
                VendorCollection vendorCollection = null;
                // With appendVendorNames false the vendor collection stays null, and
                // BuildMatrixTitle receives null instead of an empty collection.
                if (appendVendorNames)
                {
                    vendorCollection = ServiceFactory.CreateService<ProductService>().GetVendorsByIds(filterVendorIds);
                }

                CategoryParameter searchTitleParameter = categoryService.GetCategoryParameter(searchCategory.Id, ParameterType.SearchCategoryNamingRule);
                string namingRule = string.Empty;
                // A missing or empty SearchCategoryNamingRule parameter leaves the rule as an
                // empty string.
                if (searchTitleParameter != null && !string.IsNullOrEmpty(searchTitleParameter.ParameterValue))
                {
                    namingRule = searchTitleParameter.ParameterValue;
                }

                CategoryParameter showSearchText = categoryService.GetCategoryParameter(searchCategory.Id, ParameterType.ShowSearchText);
                bool displaySearchText = true;
                if (showSearchText != null && !string.IsNullOrEmpty(showSearchText.ParameterValue))
                {
                    // Search text shows by default. A present, non-empty ShowSearchText value must
                    // parse as a bool, for example "true" or "False". Any other text makes
                    // Boolean.Parse throw FormatException.
                    displaySearchText = Boolean.Parse(showSearchText.ParameterValue);
                }

                title = BuildMatrixTitle(namingRule, searchCategory, searchOptionCollection, vendorCollection, searchText, searchAspectId, displaySearchText);
            }

            return title;
        }

        /// <summary>
        /// Gets the search options.
        /// </summary>
        /// <param name="searchOptionIds">The search option ids.</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptions(string searchOptionIds)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptions(searchOptionIds);
        }

        /// <summary>
        /// Gets list of enabled search options for sent commaseparated search option ids
        /// </summary>
        /// <param name="searchOptionIds">comma separated search option ids for which data needs to be returned</param>
        /// <returns>list of enabled search options for sent commaseparated search option ids</returns>
        public SearchOptionCollection GetEnabledSearchOptions(string searchOptionIds)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetEnabledSearchOptions(searchOptionIds);
        }

        /// <summary>
        /// Saves the search option redirect.
        /// </summary>
        /// <param name="redirect">The search option redirect.</param>
        public void SaveSearchOptionRedirect(SearchOptionRedirect redirect)
        {
            DaoFactory.CreateDao<ISearchOptionRedirectDao>().Save(redirect);
        }

        /// <summary>
        /// Deletes the search option redirect.
        /// </summary>
        /// <param name="redirectId">The redirect id.</param>
        public void DeleteSearchOptionRedirect(int redirectId)
        {
            DaoFactory.CreateDao<ISearchOptionRedirectDao>().DeleteById(redirectId);
        }

        /// <summary>
        /// Gets the search option redirect.
        /// </summary>
        /// <param name="redirectId">The redirect id.</param>
        /// <returns></returns>
        public SearchOptionRedirect GetSearchOptionRedirect(int redirectId)
        {
            return DaoFactory.CreateDao<ISearchOptionRedirectDao>().GetById(redirectId);
        }

        /// <summary>
        /// Gets the search option redirect by source.
        /// </summary>
        /// <param name="sourceOptionId">The source option id.</param>
        /// <returns></returns>
        public SearchOptionRedirect GetSearchOptionRedirectBySource(int sourceOptionId)
        {
            return DaoFactory.CreateDao<ISearchOptionRedirectDao>().GetSearchOptionRedirectBySource(sourceOptionId);
        }

        /// <summary>
        /// Deletes the search option redirects by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteSearchOptionRedirectsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ISearchOptionRedirectDao>().DeleteSearchOptionRedirectsBySiteId(siteId);
        }

        /// <summary>
        /// Saves the guided browse.
        /// </summary>
        /// <param name="guidedBrowse">The guided browse.</param>
        public void SaveGuidedBrowse(GuidedBrowse guidedBrowse)
        {
            DaoFactory.CreateDao<IGuidedBrowseDao>().Save(guidedBrowse);
        }

        /// <summary>
        /// Deletes the guided browse.
        /// </summary>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        public void DeleteGuidedBrowse(int guidedBrowseId)
        {
            DaoFactory.CreateDao<IGuidedBrowseDao>().DeleteById(guidedBrowseId);
        }

        /// <summary>
        /// Gets the guided browse.
        /// </summary>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <returns></returns>
        public GuidedBrowse GetGuidedBrowse(int guidedBrowseId)
        {
            return DaoFactory.CreateDao<IGuidedBrowseDao>().GetById(guidedBrowseId);
        }

        /// <summary>
        /// Saves the guided browse search group.
        /// </summary>
        /// <param name="guidedBrowseSearchGroup">The guided browse search group.</param>
        public void SaveGuidedBrowseSearchGroup(GuidedBrowseSearchGroup guidedBrowseSearchGroup)
        {
            DaoFactory.CreateDao<IGuidedBrowseSearchGroupDao>().Save(guidedBrowseSearchGroup);
        }

        /// <summary>
        /// Deletes the guided browse search group.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The guided browse search group id.</param>
        public void DeleteGuidedBrowseSearchGroup(int guidedBrowseSearchGroupId)
        {
            DaoFactory.CreateDao<IGuidedBrowseSearchGroupDao>().DeleteById(guidedBrowseSearchGroupId);
        }

        /// <summary>
        /// Gets the guided browse search group.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The guided browse search group id.</param>
        /// <returns></returns>
        public GuidedBrowseSearchGroup GetGuidedBrowseSearchGroup(int guidedBrowseSearchGroupId)
        {
            return DaoFactory.CreateDao<IGuidedBrowseSearchGroupDao>().GetById(guidedBrowseSearchGroupId);
        }

        /// <summary>
        /// Gets the guided browses by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public GuidedBrowseCollection GetGuidedBrowsesByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<IGuidedBrowseDao>().GetGuidedBrowsesByCategoryId(categoryId);
        }

        /// <summary>
        /// Gets the guided browses by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public GuidedBrowseCollection GetGuidedBrowsesBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IGuidedBrowseDao>().GetGuidedBrowsesBySiteId(siteId);
        }


        /// <summary>
        /// Deletes the guided browses by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        public void DeleteGuidedBrowsesByCategoryId(int categoryId)
        {
            DaoFactory.CreateDao<IGuidedBrowseDao>().DeleteGuidedBrowsesByCategoryId(categoryId);
        }

        /// <summary>
        /// Deletes the guided browses by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteGuidedBrowsesBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IGuidedBrowseDao>().DeleteGuidedBrowsesBySiteId(siteId);
        }

        /// <summary>
        /// Gets the guided browse search groups by guided browse id.
        /// </summary>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="guidedBrowseType">Guided browse type: GuidedBrowse/FixedGuidedBrowse</param>
        /// <returns></returns>
        public GuidedBrowseSearchGroupCollection GetGuidedBrowseSearchGroupsByGuidedBrowseId(int guidedBrowseId, GuidedBrowseType guidedBrowseType)
        {
            return DaoFactory.CreateDao<IGuidedBrowseSearchGroupDao>().GetGuidedBrowseSearchGroupsByGuidedBrowseId(guidedBrowseId, guidedBrowseType);
        }

        /// <summary>
        /// Deletes the guided browse search group by guided browse id.
        /// </summary>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="guidedBrowseType">Guided browse type: GuidedBrowse/FixedGuidedBrowse</param>
        public void DeleteGuidedBrowseSearchGroupsByGuidedBrowseId(int guidedBrowseId, GuidedBrowseType guidedBrowseType)
        {
            DaoFactory.CreateDao<IGuidedBrowseSearchGroupDao>().DeleteGuidedBrowseSearchGroupsByGuidedBrowseId(guidedBrowseId, guidedBrowseType);
        }

        /// <summary>
        /// Deletes the guided browse search groups by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteGuidedBrowseSearchGroupsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IGuidedBrowseSearchGroupDao>().DeleteGuidedBrowseSearchGroupsBySiteId(siteId);
        }

        /// <summary>
        /// Saves the guided browse search group search option.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupSearchOption">The guided browse search group search option.</param>
        public void SaveGuidedBrowseSearchGroupSearchOption(GuidedBrowseSearchGroupSearchOption guidedBrowseSearchGroupSearchOption)
        {
            DaoFactory.CreateDao<IGuidedBrowseSearchGroupSearchOptionDao>().Save(guidedBrowseSearchGroupSearchOption);
        }

        /// <summary>
        /// Deletes the guided browse search group search option.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupSearchOptionId">The guided browse search group search option id.</param>
        public void DeleteGuidedBrowseSearchGroupSearchOption(int guidedBrowseSearchGroupSearchOptionId)
        {
            DaoFactory.CreateDao<IGuidedBrowseSearchGroupSearchOptionDao>().DeleteById(guidedBrowseSearchGroupSearchOptionId);
        }

        /// <summary>
        /// Gets the guided browse search group search option.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupSearchOptionId">The guided browse search group search option id.</param>
        /// <returns></returns>
        public GuidedBrowseSearchGroupSearchOption GetGuidedBrowseSearchGroupSearchOption(int guidedBrowseSearchGroupSearchOptionId)
        {
            return DaoFactory.CreateDao<IGuidedBrowseSearchGroupSearchOptionDao>().GetById(guidedBrowseSearchGroupSearchOptionId);
        }

        /// <summary>
        /// Gets the guided browse search group search options by guided browse search group id.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The guided browse search group id.</param>
        /// <returns></returns>
        public GuidedBrowseSearchGroupSearchOptionCollection GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId)
        {
            return DaoFactory.CreateDao<IGuidedBrowseSearchGroupSearchOptionDao>().GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroupId);
        }

        /// <summary>
        /// Deletes the guided browse search group search options by guided browse search group id.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The guided browse search group id.</param>
        public void DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(int guidedBrowseSearchGroupId)
        {
            DaoFactory.CreateDao<IGuidedBrowseSearchGroupSearchOptionDao>().DeleteGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroupId);
        }

        /// <summary>
        /// Deletes the guided browse search group search options by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteGuidedBrowseSearchGroupSearchOptionsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IGuidedBrowseSearchGroupSearchOptionDao>().DeleteGuidedBrowseSearchGroupSearchOptionsBySiteId(siteId);
        }

        /// <summary>
        /// Gets the guided browse information.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public GuidedBrowseInformationCollection GetGuidedBrowseInformation(int categoryId)
        {
            GuidedBrowseInformationCollection guidedBrowseInformationCollection = new GuidedBrowseInformationCollection();

            // Each guided browse is loaded again by id, together with its groups and content
            // parameters. That is several queries per browse.
            foreach (GuidedBrowse guidedBrowse in GetGuidedBrowsesByCategoryId(categoryId))
            {
                guidedBrowseInformationCollection.Add(GetGuidedBrowseInformationById(guidedBrowse.Id));
            }

            return guidedBrowseInformationCollection;
        }

        /// <summary>
        /// Gets the guided browse information by id.
        /// </summary>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <returns></returns>
        public GuidedBrowseInformation GetGuidedBrowseInformationById(int guidedBrowseId)
        {
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            var contentService = ServiceFactory.CreateService<ContentService>();
            GuidedBrowseInformation guidedBrowseInformation = new GuidedBrowseInformation();
            GuidedBrowse guidedBrowse = GetGuidedBrowse(guidedBrowseId);
            guidedBrowseInformation.GuidedBrowse = guidedBrowse;
            guidedBrowseInformation.Category = categoryService.GetById(guidedBrowse.CategoryId);

            foreach (GuidedBrowseSearchGroup guidedBrowseSearchGroup in GetGuidedBrowseSearchGroupsByGuidedBrowseId(guidedBrowse.Id, GuidedBrowseType.GuidedBrowse))
            {
                GuidedBrowseSearchGroupInformation guidedBrowseSearchGroupInformation = new GuidedBrowseSearchGroupInformation();
                guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroup = guidedBrowseSearchGroup;
                // Chosen options are loaded only when the group does not include all options. For
                // all-options groups the option list stays empty, and that empty list is what
                // GetSearchOptionIds reads as "use every option of the search group".
                if (guidedBrowseSearchGroup.IncludeAllOptions == false)
                {
                    guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroupSearchOptions.AddRange(GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroup.Id));

                }
                guidedBrowseInformation.GuidedBrowseSearchGroups.Add(guidedBrowseSearchGroupInformation);
            }

            guidedBrowseInformation.ContentParameters.AddRange(contentService.GetContentParameterByContentTypeContentId(ContentType.GuidedBrowse, guidedBrowse.Id));

            return guidedBrowseInformation;
        }

        /// <summary>
        /// Gets the guided browse information by id.
        /// </summary>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <returns></returns>
        public GuidedBrowseInformation GetEnabledGuidedBrowseInformationById(int guidedBrowseId)
        {
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            var contentService = ServiceFactory.CreateService<ContentService>();
            GuidedBrowseInformation guidedBrowseInformation = new GuidedBrowseInformation();
            GuidedBrowse guidedBrowse = GetGuidedBrowse(guidedBrowseId);
            // An id with no matching guided browse returns an empty information object rather than
            // null. The GuidedBrowse and Category on it stay unset.
            if (guidedBrowse == null)
            {
                return guidedBrowseInformation;
            }

            guidedBrowseInformation.GuidedBrowse = guidedBrowse;
            guidedBrowseInformation.Category = categoryService.GetById(guidedBrowse.CategoryId);

            GuidedBrowseSearchGroupCollection guidedBrowseSearchGroups = new GuidedBrowseSearchGroupCollection();
            // Only enabled groups are kept, and below only enabled chosen options. The unfiltered
            // variant, GetGuidedBrowseInformationById, keeps disabled entries as well.
            guidedBrowseSearchGroups.AddRange(GetGuidedBrowseSearchGroupsByGuidedBrowseId(guidedBrowse.Id, GuidedBrowseType.GuidedBrowse).Where(x => x.Enabled));
            foreach (GuidedBrowseSearchGroup guidedBrowseSearchGroup in guidedBrowseSearchGroups)
            {
                GuidedBrowseSearchGroupInformation guidedBrowseSearchGroupInformation = new GuidedBrowseSearchGroupInformation();
                guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroup = guidedBrowseSearchGroup;
                if (guidedBrowseSearchGroup.IncludeAllOptions == false)
                {
                    guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroupSearchOptions.AddRange(GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroup.Id).Where(x => x.Enabled));
                }

                guidedBrowseInformation.GuidedBrowseSearchGroups.Add(guidedBrowseSearchGroupInformation);
            }

            guidedBrowseInformation.ContentParameters.AddRange(contentService.GetContentParameterByContentTypeContentId(ContentType.GuidedBrowse, guidedBrowse.Id));

            return guidedBrowseInformation;
        }

        /// <summary>
        /// Saves the category search group search option.
        /// </summary>
        /// <param name="categorySearchGroupSearchOption">The category search group search option.</param>
        public void SaveCategorySearchGroupSearchOption(CategorySearchGroupSearchOption categorySearchGroupSearchOption)
        {
            DaoFactory.CreateDao<ICategorySearchGroupSearchOptionDao>().Save(categorySearchGroupSearchOption);
        }

        /// <summary>
        /// Deletes the category search group search option.
        /// </summary>
        /// <param name="categorySearchGroupSearchOptionId">The category search group search option id.</param>
        public void DeleteCategorySearchGroupSearchOption(int categorySearchGroupSearchOptionId)
        {
            DaoFactory.CreateDao<ICategorySearchGroupSearchOptionDao>().DeleteById(categorySearchGroupSearchOptionId);
        }

        /// <summary>
        /// Gets the category search group search option.
        /// </summary>
        /// <param name="categorySearchGroupSearchOptionId">The category search group search option id.</param>
        /// <returns></returns>
        public CategorySearchGroupSearchOption GetCategorySearchGroupSearchOption(int categorySearchGroupSearchOptionId)
        {
            return DaoFactory.CreateDao<ICategorySearchGroupSearchOptionDao>().GetById(categorySearchGroupSearchOptionId);
        }

        /// <summary>
        /// Gets the category search group search options by category search group id.
        /// </summary>
        /// <param name="categorySearchGroupId">The category search group id.</param>
        /// <returns></returns>
        public CategorySearchGroupSearchOptionCollection GetCategorySearchGroupSearchOptionsByCategorySearchGroupId(int categorySearchGroupId)
        {
            return DaoFactory.CreateDao<ICategorySearchGroupSearchOptionDao>().GetCategorySearchGroupSearchOptionsByCategorySearchGroupId(categorySearchGroupId);
        }

        /// <summary>
        /// Deletes the category search group search options by category search group id.
        /// </summary>
        /// <param name="categorySearchGroupId">The category search group id.</param>
        public void DeleteCategorySearchGroupSearchOptionsByCategorySearchGroupId(int categorySearchGroupId)
        {
            DaoFactory.CreateDao<ICategorySearchGroupSearchOptionDao>().DeleteCategorySearchGroupSearchOptionsByCategorySearchGroupId(categorySearchGroupId);
        }
        /// <summary>
        /// Deletes the category search group search options by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteCategorySearchGroupSearchOptionsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ICategorySearchGroupSearchOptionDao>().DeleteCategorySearchGroupSearchOptionsBySiteId(siteId);
        }

        /// <summary>
        /// Gets the category search group information.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public CategorySearchGroupInformationCollection GetCategorySearchGroupInformation(int categoryId)
        {
            CategorySearchGroupInformationCollection categorySearchGroupInformationCollection = new CategorySearchGroupInformationCollection();

            // For each category search group its chosen options are loaded with a separate query,
            // one per group.
            foreach (CategorySearchGroup categorySearchGroup in GetCategorySearchGroupsByCategoryId(categoryId))
            {
                CategorySearchGroupInformation categorySearchGroupInformation = new CategorySearchGroupInformation();
                categorySearchGroupInformation.CategorySearchGroup = categorySearchGroup;
                categorySearchGroupInformation.CategorySearchGroupSearchOptions.AddRange(GetCategorySearchGroupSearchOptionsByCategorySearchGroupId(categorySearchGroup.Id));

                categorySearchGroupInformationCollection.Add(categorySearchGroupInformation);
            }

            return categorySearchGroupInformationCollection;
        }

        /// <summary>
        /// Gets the search options by category search group id.
        /// </summary>
        /// <param name="categorySearchGroupId">The category search group id.</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsByCategorySearchGroupId(int categorySearchGroupId)
        {
            CategorySearchGroup categorySearchGroup = GetCategorySearchGroup(categorySearchGroupId);
            // With IncludeAllOptions every option of the underlying search group is returned.
            // Otherwise only the options chosen for this category search group are returned. A
            // missing category search group causes a NullReferenceException here.
            if (categorySearchGroup.IncludeAllOptions)
            {
                return GetSearchOptionsBySearchGroupId(categorySearchGroup.SearchGroupId);
            }

            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsByCategorySearchGroupId(categorySearchGroupId);
        }

        /// <summary>
        /// Gets the search options by category search group id vendor ids.
        /// </summary>
        /// <param name="categorySearchGroupId">The category search group id.</param>
        /// <param name="vendorIds">The vendor ids.</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsByCategorySearchGroupIdVendorIds(int categorySearchGroupId, string vendorIds)
        {
            CategorySearchGroup categorySearchGroup = GetCategorySearchGroup(categorySearchGroupId);
            // The same split applies here, and in both branches the result is also restricted to
            // the given vendor ids.
            if (categorySearchGroup.IncludeAllOptions)
            {
                return GetSearchOptionsBySearchGroupIdVendorIds(categorySearchGroup.SearchGroupId, vendorIds);
            }

            return DaoFactory.CreateDao<ISearchOptionDao>().GetSearchOptionsByCategorySearchGroupIdVendorIds(categorySearchGroupId, vendorIds);
        }

        /// <summary>
        /// Saves the fixed guided browse.
        /// </summary>
        /// <param name="fixedGuidedBrowse">The fixed guided browse.</param>
        public void SaveFixedGuidedBrowse(FixedGuidedBrowse fixedGuidedBrowse)
        {
            DaoFactory.CreateDao<IFixedGuidedBrowseDao>().Save(fixedGuidedBrowse);
        }

        /// <summary>
        /// Deletes the fixed guided browse.
        /// </summary>
        /// <param name="fixedGuidedBrowseId">The fixed guided browse id.</param>
        public void DeleteFixedGuidedBrowse(int fixedGuidedBrowseId)
        {
            DaoFactory.CreateDao<IFixedGuidedBrowseDao>().DeleteById(fixedGuidedBrowseId);
        }

        /// <summary>
        /// Deletes the fixed guided browses by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        public void DeleteFixedGuidedBrowsesByCategoryId(int categoryId)
        {
            DaoFactory.CreateDao<IFixedGuidedBrowseDao>().DeleteFixedGuidedBrowsesByCategoryId(categoryId);
        }

        /// <summary>
        /// Gets the fixed guided browses by category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public FixedGuidedBrowseCollection GetFixedGuidedBrowsesByCategoryId(int categoryId)
        {
            return DaoFactory.CreateDao<IFixedGuidedBrowseDao>().GetFixedGuidedBrowsesByCategoryId(categoryId);
        }

        /// <summary>
        /// Deletes the fixed guided browses by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteFixedGuidedBrowsesBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IFixedGuidedBrowseDao>().DeleteFixedGuidedBrowsesBySiteId(siteId);
        }

        /// <summary>
        /// Gets the fixed guided browse information.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <returns></returns>
        public FixedGuidedBrowseInformationCollection GetFixedGuidedBrowseInformationCollection(int categoryId)
        {
            FixedGuidedBrowseInformationCollection fixedGuidedBrowseInformationCollection = new FixedGuidedBrowseInformationCollection();

            // Each fixed guided browse is loaded again by id with its URL, metadata, groups and
            // parameters.
            foreach (FixedGuidedBrowse fixedGuidedBrowse in GetFixedGuidedBrowsesByCategoryId(categoryId))
            {
                fixedGuidedBrowseInformationCollection.Add(GetFixedGuidedBrowseInformation(fixedGuidedBrowse.Id));
            }

            return fixedGuidedBrowseInformationCollection;
        }

        /// <summary>
        /// Gets the fixed guided browse information.
        /// </summary>
        /// <param name="fixedGuidedBrowseId">The fixed guided browse id.</param>
        /// <returns></returns>
        public FixedGuidedBrowseInformation GetFixedGuidedBrowseInformation(int fixedGuidedBrowseId)
        {
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            var contentService = ServiceFactory.CreateService<ContentService>();
            var fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
            FixedGuidedBrowseInformation fixedGuidedBrowseInformation = new FixedGuidedBrowseInformation();
            FixedGuidedBrowse fixedGuidedBrowse = GetFixedGuidedBrowse(fixedGuidedBrowseId);
            // The fixed URL and metadata are read by the id passed in, before the browse itself is
            // checked. A missing browse then fails at fixedGuidedBrowse.CategoryId.
            fixedGuidedBrowseInformation.FixedUrl = fixedUrlDao.GetFixedUrl(ContentType.FixedGuidedBrowse, fixedGuidedBrowseId);
            fixedGuidedBrowseInformation.Metadata = contentService.GetContentMetadata((int)ContentType.FixedGuidedBrowse, fixedGuidedBrowseId);
            fixedGuidedBrowseInformation.FixedGuidedBrowse = fixedGuidedBrowse;
            fixedGuidedBrowseInformation.Category = categoryService.GetById(fixedGuidedBrowse.CategoryId);

            foreach (GuidedBrowseSearchGroup guidedBrowseSearchGroup in GetGuidedBrowseSearchGroupsByGuidedBrowseId(fixedGuidedBrowse.Id, GuidedBrowseType.FixedGuidedBrowse))
            {
                GuidedBrowseSearchGroupInformation guidedBrowseSearchGroupInformation = new GuidedBrowseSearchGroupInformation();
                guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroup = guidedBrowseSearchGroup;
                if (guidedBrowseSearchGroup.IncludeAllOptions == false)
                {
                    guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroupSearchOptions.AddRange(GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroup.Id));

                }
                fixedGuidedBrowseInformation.GuidedBrowseSearchGroups.Add(guidedBrowseSearchGroupInformation);
            }

            fixedGuidedBrowseInformation.ContentParameters.AddRange(contentService.GetContentParameterByContentTypeContentId(ContentType.FixedGuidedBrowse, fixedGuidedBrowse.Id));

            return fixedGuidedBrowseInformation;
        }

        /// <summary>
        /// Gets the boundary search options.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The search group id.</param>
        /// <param name="segmentSize">Size of the segment.</param>
        /// <returns></returns>
        public SearchOptionCollection GetFixedGuidedBrowseSegmentBoundarySearchOptions(int guidedBrowseSearchGroupId, int segmentSize)
        {
            SearchOptionCollection searchOptionCollection = DaoFactory.CreateDao<ISearchOptionDao>().GetFixedGuidedBrowseSegmentBoundarySearchOptions(guidedBrowseSearchGroupId, segmentSize);
            // The boundary list is padded to an even length by repeating its last element. For
            // example, 5 options become 6, and the last pair is (option 5, option 5). Callers that
            // read begin/end pairs then always find a partner. An empty list stays empty.
            if (searchOptionCollection.Count > 0 && IsOdd(searchOptionCollection.Count))
            {
                searchOptionCollection.Add(searchOptionCollection[searchOptionCollection.Count - 1]);
            }

            return searchOptionCollection;
        }

        /// <summary>
        /// Gets the search options for segment.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The guided browse search group id.</param>
        /// <param name="segmentSize">Size of the segment.</param>
        /// <param name="pageIndex">Index of the page.</param>
        /// <returns></returns>
        public SearchOptionCollection GetFixedGuidedBrowseSegmentSearchOptions(int guidedBrowseSearchGroupId, int segmentSize, int pageIndex)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetFixedGuidedBrowseSegmentSearchOptions(guidedBrowseSearchGroupId, segmentSize, pageIndex);
        }

        /// <summary>
        /// Gets the fixed guided browse alphabetical search options index.
        /// </summary>
        /// <param name="guidedBrowseSearchGroupId">The guided browse search group id.</param>
        /// <returns></returns>
        public List<string> GetFixedGuidedBrowseAlphabeticalSearchOptionsIndex(int guidedBrowseSearchGroupId)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetFixedGuidedBrowseAlphabeticalSearchOptionsIndex(guidedBrowseSearchGroupId);
        }

        /// <summary>
        /// Gets the fixed guided browses.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <returns></returns>
        public FixedGuidedBrowseCollection GetFixedGuidedBrowsesBySiteId(int siteId)
        {
            return DaoFactory.CreateDao<IFixedGuidedBrowseDao>().GetFixedGuidedBrowsesBySiteId(siteId);
        }

        /// <summary>
        /// Gets the fixed guided browses.
        /// </summary>
        /// <returns></returns>
        public FixedGuidedBrowseCollection GetAllFixedGuidedBrowses()
        {
            return DaoFactory.CreateDao<IFixedGuidedBrowseDao>().GetAllFixedGuidedBrowses();
        }

        /// <summary>
        /// Gets the fixed guided browse boundary search options.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="searchGroupId">The search group id.</param>
        /// <param name="numberOfResults">The number of results.</param>
        /// <param name="mainIndexSelection">The main index selection.</param>
        /// <param name="selectedSearchOptionIds">The selected search option ids.</param>
        /// <param name="considerShowInMatrixSetting">ShowInMatrix flag is considered or not?</param>
        /// <returns></returns>
        public SearchOptionCollection GetFixedGuidedBrowseBoundarySearchOptions(int categoryId, int searchGroupId, int numberOfResults, string mainIndexSelection, string selectedSearchOptionIds, bool considerShowInMatrixSetting)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetAllFixedGuidedBrowseBoundarySearchOptions(categoryId, searchGroupId, numberOfResults, mainIndexSelection, selectedSearchOptionIds, considerShowInMatrixSetting);
        }

        /// <summary>
        /// Gets the fixed guided browse.
        /// </summary>
        /// <param name="fixedGuidedBrowseId">The fixed guided browse id.</param>
        /// <returns></returns>
        public FixedGuidedBrowse GetFixedGuidedBrowse(int fixedGuidedBrowseId)
        {
            return DaoFactory.CreateDao<IFixedGuidedBrowseDao>().GetById(fixedGuidedBrowseId);
        }

        /// <summary>
        /// Saves the guided browse URL.
        /// </summary>
        /// <param name="guidedBrowseUrl">The guided browse URL.</param>
        public void SaveGuidedBrowseUrl(GuidedBrowseUrl guidedBrowseUrl)
        {
            DaoFactory.CreateDao<IGuidedBrowseUrlDao>().Save(guidedBrowseUrl);
        }

        /// <summary>
        /// Gets the guided browse URLs by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="startIndex">The start index.</param>
        /// <param name="endIndex">The end index.</param>
        /// <returns></returns>
        public GuidedBrowseUrlCollection GetGuidedBrowseUrlsBySiteId(int siteId, int startIndex, int endIndex)
        {
            return DaoFactory.CreateDao<IGuidedBrowseUrlDao>().GetGuidedBrowseUrlsBySiteId(siteId, startIndex, endIndex);
        }

        /// <summary>
        /// Gets the guided browse URL by site id fixed URL id search options.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        /// <param name="fixedUrlId">The fixed URL id.</param>
        /// <param name="searchOptionIds">The search option ids.</param>
        /// <returns></returns>
        public GuidedBrowseUrl GetGuidedBrowseUrlBySiteIdFixedUrlIdSearchOptions(int siteId, int fixedUrlId, string searchOptionIds)
        {
            return DaoFactory.CreateDao<IGuidedBrowseUrlDao>().GetGuidedBrowseUrlBySiteIdFixedUrlIdSearchOptions(siteId, fixedUrlId, searchOptionIds);
        }

        /// <summary>
        /// Deletes the guided browse urls by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteGuidedBrowseUrlsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IGuidedBrowseUrlDao>().DeleteGuidedBrowseUrlsBySiteId(siteId);
        }

        /// <summary>
        /// Gets the product count by search option ids and category id.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="searchOptionIds">The search option ids.</param>
        /// <param name="optionCount">The option count.</param>
        /// <returns></returns>
        public bool GetProductCountBySearchOptionIdsAndCategoryId(int categoryId, string searchOptionIds, int optionCount)
        {
            return DaoFactory.CreateDao<IProductSearchOptionDao>().GetProductCountBySearchOptionIdsAndCategoryId(categoryId, searchOptionIds, optionCount);
        }

        /// <summary>
        /// Gets the search groups by category id list.
        /// </summary>
        /// <param name="categoryIdList">The category id list.</param>
        /// <returns></returns>
        public SearchGroupCollection GetSearchGroupsByCategoryIdsList(Int32[] categoryIdList)
        {
            return DaoFactory.CreateDao<ISearchGroupDao>().GetSearchGroupsByCategoryIdList(categoryIdList);
        }

        /// <summary>
        /// Saves the fixed guided browse metadata.
        /// </summary>
        /// <param name="fixedGuidedBrowseInfo">The fixed guided browse information.</param>
        /// <param name="category">The category.</param>
        public void SaveFixedGuidedBrowseMetadata(FixedGuidedBrowseInformation fixedGuidedBrowseInfo, Category category)
        {
            ContentMetadata metadata = fixedGuidedBrowseInfo.Metadata;
            // Nothing is saved when the info carries no metadata. Otherwise the site, content type
            // and content id are overwritten from the category and the browse before saving,
            // whatever values they held before.
            if (metadata != null)
            {
                var contentService = ServiceFactory.CreateService<ContentService>();
                metadata.SiteId = category.SiteId;
                metadata.ContentType = ContentType.FixedGuidedBrowse;
                metadata.ContentId = fixedGuidedBrowseInfo.FixedGuidedBrowse.Id;
                contentService.SaveContentMetadata(metadata);
                fixedGuidedBrowseInfo.Metadata = metadata;
            }
        }

        /// <summary>
        /// Saves the fixed guided browse fixed URL.
        /// </summary>
        /// <param name="fixedGuidedBrowseInfo">The fixed guided browse information.</param>
        /// <param name="category">The category.</param>
        public void SaveFixedGuidedBrowseFixedUrl(FixedGuidedBrowseInformation fixedGuidedBrowseInfo, Category category)
        {
            var siteService = ServiceFactory.CreateService<SiteService>();
            FixedUrl fixedUrl = fixedGuidedBrowseInfo.FixedUrl;
            // A URL is generated only when none is attached. An existing FixedUrl is saved as it
            // is, so renaming the browse does not change its URL.
            if (fixedUrl == null)
            {
                // Slashes are removed from the name before it is formatted. The generated URL then
                // stays a single path segment of the form "/42-name/", with the browse id first.
                string cleanPageName = fixedGuidedBrowseInfo.FixedGuidedBrowse.Name.Replace("/", string.Empty);
                fixedUrl = new FixedUrl();
                fixedUrl.SiteId = category.SiteId;
                // The page is looked up by the name "BrowseCategory" on the category's site, and
                // its Id is read at once. The method relies on that page existing.
                fixedUrl.PageId = siteService.GetPage(category.SiteId, "BrowseCategory").Id;
                fixedUrl.ContentType = ContentType.FixedGuidedBrowse;
                fixedUrl.ContentId = fixedGuidedBrowseInfo.FixedGuidedBrowse.Id;
                fixedUrl.Url = "/" + fixedGuidedBrowseInfo.FixedGuidedBrowse.Id + "-" + StringHelper.FormatUrl(cleanPageName) + "/";
                fixedUrl.IncludeInSitemap = true;
            }
            // The saved instance is written back onto the info object, so the caller sees the
            // FixedUrl that was stored.
            siteService.SaveFixedUrl(fixedUrl);
            fixedGuidedBrowseInfo.FixedUrl = fixedUrl;
        }

        /// <summary>
        /// Gets the fixed guided browse information for public pages.
        /// </summary>
        /// <param name="fixedGuidedBrowseId">The fixed guided browse id.</param>
        /// <returns></returns>
        public FixedGuidedBrowseInformation GetFixedGuidedBrowseInformationForPublicPage(int fixedGuidedBrowseId)
        {
            var contentService = ServiceFactory.CreateService<ContentService>();
            var categoryService = ServiceFactory.CreateService<CategoryService>();
            var fixedUrlService = ServiceFactory.CreateService<FixedUrlService>();
            FixedGuidedBrowseInformation fixedGuidedBrowseInformation = new FixedGuidedBrowseInformation();
            FixedGuidedBrowse fixedGuidedBrowse = GetFixedGuidedBrowse(fixedGuidedBrowseId);
            fixedGuidedBrowseInformation.Metadata = contentService.GetContentMetadata((int)ContentType.FixedGuidedBrowse, fixedGuidedBrowseId);
            fixedGuidedBrowseInformation.FixedGuidedBrowse = fixedGuidedBrowse;
            fixedGuidedBrowseInformation.Category = categoryService.GetById(fixedGuidedBrowse.CategoryId);

            // The public page keeps only enabled groups but loads every chosen option of those
            // groups, enabled or not.
            foreach (GuidedBrowseSearchGroup guidedBrowseSearchGroup in GetGuidedBrowseSearchGroupsByGuidedBrowseId(fixedGuidedBrowse.Id, GuidedBrowseType.FixedGuidedBrowse).Where(g => g.Enabled))
            {
                GuidedBrowseSearchGroupInformation guidedBrowseSearchGroupInformation = new GuidedBrowseSearchGroupInformation();
                guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroup = guidedBrowseSearchGroup;
                if (guidedBrowseSearchGroup.IncludeAllOptions == false)
                {
                    guidedBrowseSearchGroupInformation.GuidedBrowseSearchGroupSearchOptions.AddRange(GetGuidedBrowseSearchGroupSearchOptionsByGuidedBrowseSearchGroupId(guidedBrowseSearchGroup.Id));

                }
                fixedGuidedBrowseInformation.GuidedBrowseSearchGroups.Add(guidedBrowseSearchGroupInformation);
            }

            fixedGuidedBrowseInformation.ContentParameters.AddRange(contentService.GetContentParameterByContentTypeContentId(ContentType.FixedGuidedBrowse, fixedGuidedBrowseId));
            fixedGuidedBrowseInformation.FixedUrl = fixedUrlService.GetFixedUrl(ContentType.FixedGuidedBrowse, fixedGuidedBrowse.Id);

            return fixedGuidedBrowseInformation;
        }

        /// <summary>
        /// Gets the search options segment.
        /// </summary>
        /// <param name="categoryId">The category id.</param>
        /// <param name="numberOfResults">The number of results.</param>
        /// <param name="mainIndexSelection">The main index selection.</param>
        /// <param name="segmentPageIndex">Index of the segment page.</param>
        /// <param name="guidedBrowseSearchGroup">The guided browse search group.</param>
        /// <param name="searchOptionIds">The selected search option ids.</param>
        /// <param name="considerShowInMatrixSetting">ShowInMatrix flag is considered or not?</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsSegment(int categoryId, int numberOfResults, string mainIndexSelection, int segmentPageIndex, GuidedBrowseSearchGroup guidedBrowseSearchGroup, string searchOptionIds, bool considerShowInMatrixSetting)
        {
            // The same 1-based inclusive window is used here. For example, 10 per page at index 0
            // gives 1 to 10.
            int startIndex = numberOfResults * segmentPageIndex + 1;
            int endIndex = startIndex + numberOfResults - 1;
            ISearchOptionDao searchOptionDao = DaoFactory.CreateDao<ISearchOptionDao>();
            SearchOptionCollection searchOptionCollection = new SearchOptionCollection();
            if (guidedBrowseSearchGroup.IncludeAllOptions)
            {
                // For the all-options case, a blank or whitespace-only id list picks the query
                // without primary options. The show-in-matrix flag is passed only on the
                // chosen-options branch.
                if (string.IsNullOrWhiteSpace(searchOptionIds))
                {
                    searchOptionCollection = searchOptionDao.GetSearchOptionsSegmentWithoutPrimaryOptions(categoryId, guidedBrowseSearchGroup.SearchGroupId, numberOfResults, mainIndexSelection, startIndex, endIndex);
                }
                else
                {
                    searchOptionCollection = searchOptionDao.GetSearchOptionsSegmentWithPrimaryOptions(categoryId, guidedBrowseSearchGroup.SearchGroupId, numberOfResults, mainIndexSelection, startIndex, endIndex, searchOptionIds);
                }
            }
            else
            {
                searchOptionCollection = searchOptionDao.GetGuidedBrowseSearchOptionsSegment(categoryId, guidedBrowseSearchGroup.Id, numberOfResults, mainIndexSelection, startIndex, endIndex, searchOptionIds, considerShowInMatrixSetting);
            }

            return searchOptionCollection;
        }

        /// <summary>
        /// Deletes the fixed guided browse permutations by fixed guided browse id.
        /// </summary>
        /// <param name="fixedGuidedBrowseId">The fixed guided browse id.</param>
        public void DeleteFixedGuidedBrowsePermutationsByFixedGuidedBrowseId(int fixedGuidedBrowseId)
        {
            DaoFactory.CreateDao<IFixedGuidedBrowsePermutationDao>().DeleteFixedGuidedBrowsePermutationByFixedGuidedBrowseId(fixedGuidedBrowseId);
        }

        /// <summary>
        /// Gets the guided browse permutations.
        /// </summary>
        /// <param name="fixedGuidedBrowseId">The fixed guided browse id.</param>
        /// <returns></returns>
        public FixedGuidedBrowsePermutationCollection GetFixedGuidedBrowsePermutationsByfixedGuidedBrowseId(int fixedGuidedBrowseId)
        {
            return DaoFactory.CreateDao<IFixedGuidedBrowsePermutationDao>().GetFixedGuidedBrowsePermutationByfixedGuidedBrowseId(fixedGuidedBrowseId);
        }

        /// <summary>
        /// Deletes the fixed guided browse permutations by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteFixedGuidedBrowsePermutationsBySiteId(int siteId)
        {
            DaoFactory.CreateDao<IFixedGuidedBrowsePermutationDao>().DeleteFixedGuidedBrowsePermutationBySiteId(siteId);
        }

        /// <summary>
        /// Saves the fixed guided browse permutation.
        /// </summary>
        /// <param name="fixedGuidedBrowsePermutation">The fixed guided browse permutation.</param>
        public void SaveFixedGuidedBrowsePermutation(FixedGuidedBrowsePermutation fixedGuidedBrowsePermutation)
        {
            DaoFactory.CreateDao<IFixedGuidedBrowsePermutationDao>().Save(fixedGuidedBrowsePermutation);
        }

        /// <summary>
        /// Gets the search options from ids list.
        /// </summary>
        /// <param name="searchOptionIds">The search option ids.</param>
        /// <returns></returns>
        public SearchOptionCollection GetSearchOptionsFromIdsList(string searchOptionIds)
        {
            SearchOptionCollection searchOptionCollection = new SearchOptionCollection();

            if (!string.IsNullOrEmpty(searchOptionIds))
            {
                // Entries that are not integers, such as " " or "x", are skipped, and so are ids
                // with no stored option. The order of the input is kept and duplicates are added
                // again. A null or empty string gives an empty collection.
                foreach (string optionId in searchOptionIds.Split(','))
                {
                    int searchOptionId = 0;
                    if (Int32.TryParse(optionId, out searchOptionId))
                    {
                        // This costs one lookup per id, unlike GetSearchOptions, which loads the
                        // whole list in one call.
                        SearchOption searchOption = GetSearchOption(searchOptionId);
                        if (searchOption != null)
                        {
                            searchOptionCollection.Add(searchOption);
                        }
                    }
                }
            }

            return searchOptionCollection;
        }

        /// <summary>
        /// Deletes the search content status by site id.
        /// </summary>
        /// <param name="siteId">The site id.</param>
        public void DeleteSearchContentStatusBySiteId(int siteId)
        {
            DaoFactory.CreateDao<ISearchContentStatusDao>().DeleteSearchContentStatuses(siteId);
        }

        /// <summary>
        /// Gets the prebuilt guided browse search information.
        /// </summary>
        /// <param name="guidedBrowseType">Type of the guided browse.</param>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="mainIndexSelection">The main index selection.</param>
        /// <param name="browseSearchOptions">The browse search options.</param>
        /// <returns></returns>
        public PrebuiltGuidedBrowseCollection GetPrebuiltGuidedBrowseSearchInformation(GuidedBrowseType guidedBrowseType, int guidedBrowseId, string mainIndexSelection, string browseSearchOptions)
        {
            return DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().GetPrebuiltGuidedBrowseSearchInformation(guidedBrowseType, guidedBrowseId, mainIndexSelection, browseSearchOptions);
        }

        /// <summary>
        /// Gets all prebuilt guided browse with previous search information.
        /// </summary>
        /// <param name="guidedBrowseType">Type of the guided browse.</param>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="previousSearchOptions">The browse search options.</param>
        /// <returns></returns>
        public PrebuiltGuidedBrowseCollection GetAllPrebuiltGuidedBrowseWithPreSearchInformation(GuidedBrowseType guidedBrowseType, int guidedBrowseId, string previousSearchOptions)
        {
            return DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().GetAllPrebuiltGuidedBrowseWithPreSearchInformation(guidedBrowseType, guidedBrowseId, previousSearchOptions);
        }

        /// <summary>
        /// Gets all prebuilt guided browse with post search information.
        /// </summary>
        /// <param name="guidedBrowseType">Type of the guided browse.</param>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="browseSearchOptions">The browse search options.</param>
        /// <returns></returns>
        public PrebuiltGuidedBrowseCollection GetAllPrebuiltGuidedBrowseWithPostSearchInformation(GuidedBrowseType guidedBrowseType, int guidedBrowseId, string browseSearchOptions)
        {
            return DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().GetAllPrebuiltGuidedBrowseWithPostSearchInformation(guidedBrowseType, guidedBrowseId, browseSearchOptions);
        }

        /// <summary>
        /// Gets all prebuilt guided browse with pre and post search information.
        /// </summary>
        /// <param name="guidedBrowseType">Type of the guided browse.</param>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="previousSearchOptions">The previous search options.</param>
        /// <param name="browseSearchOptions">The browse search options.</param>
        /// <returns></returns>
        public PrebuiltGuidedBrowseCollection GetAllPrebuiltGuidedBrowseWithPreAndPostSearchInformation(GuidedBrowseType guidedBrowseType, int guidedBrowseId, string previousSearchOptions, string browseSearchOptions)
        {
            return DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().GetAllPrebuiltGuidedBrowseWithPreAndPostSearchInformation(guidedBrowseType, guidedBrowseId, previousSearchOptions, browseSearchOptions);
        }

        /// <summary>
        /// Gets the prebuilt guided browse segment.
        /// </summary>
        /// <param name="guidedBrowseType">Type of the guided browse.</param>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="mainIndexSelection">The main index selection.</param>
        /// <param name="browseSearchOptions">The browse search options.</param>
        /// <param name="rangeIndex">Index of the range.</param>
        /// <returns></returns>
        public PrebuiltGuidedBrowse GetPrebuiltGuidedBrowseSegment(GuidedBrowseType guidedBrowseType, int guidedBrowseId, string mainIndexSelection, string browseSearchOptions, int rangeIndex)
        {
            return DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().GetPrebuiltGuidedBrowseSegment(guidedBrowseType, guidedBrowseId, mainIndexSelection, browseSearchOptions, rangeIndex);
        }

        /// <summary>
        /// Gets the boundary search options.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>Search Options</returns>
        public PrebuildGuidedBrowseCollection GetBoundarySearchOptions(GuidedBrowseQueryParameter parameters)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetBoundarySearchOptions(parameters);
        }

        /// <summary>
        /// Saves the prebuilt guided browse.
        /// </summary>
        /// <param name="prebuiltGuidedBrowse">The prebuilt guided browse.</param>
        public void SavePrebuiltGuidedBrowse(PrebuiltGuidedBrowse prebuiltGuidedBrowse)
        {
            DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().Save(prebuiltGuidedBrowse);
        }

        /// <summary>
        /// Deletes the prebuilt guided browse.
        /// </summary>
        /// <param name="guidedBrowseType">Type of the guided browse.</param>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        public void DeletePrebuiltGuidedBrowse(GuidedBrowseType guidedBrowseType, int guidedBrowseId)
        {
            DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().DeletePrebuiltGuidedBrowse(guidedBrowseType, guidedBrowseId);
        }

        /// <summary>
        /// Gets the filtered search options.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public string GetFilteredSearchOptions(GuidedBrowseQueryParameter parameters)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetFilteredSearchOptions(parameters);
        }

        /// <summary>
        /// Updates the prebuilt guided browse guided browse id.
        /// </summary>
        /// <param name="tempGuidedBrowseId">The temporary guided browse id.</param>
        /// <param name="realGuidedBrowseId">The real guided browse id.</param>
        public void UpdatePrebuiltGuidedBrowseGuidedBrowseId(int tempGuidedBrowseId, int realGuidedBrowseId)
        {
            DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().UpdatePrebuiltGuidedBrowseGuidedBrowseId(tempGuidedBrowseId, realGuidedBrowseId);
        }

        /// <summary>
        /// Gets the fixed guided browse permutations.
        /// </summary>
        /// <param name="searchGroupInformationList">The search group information list.</param>
        /// <returns></returns>
        public List<string> GetFixedGuidedBrowsePermutations(List<GuidedBrowseSearchGroupInformation> searchGroupInformationList)
        {
            // Builds the cross product of option ids across the groups in list order. Each result
            // is a comma-separated id string. For example, groups {1,2} then {5,6} give "1,5",
            // "2,5", "1,6" and "2,6". A group that yields no ids empties the result, and an empty
            // input list gives an empty list.
            List<string> optionIdList = new List<string>();

            foreach (GuidedBrowseSearchGroupInformation guidedBrowseSearchGroupInfo in searchGroupInformationList)
            {
                var tempList = new List<string>();

                // isAlphabetical is false here, so a group with no chosen options expands to every
                // option of its search group rather than to null.
                foreach (var id in GetSearchOptionIds(guidedBrowseSearchGroupInfo, false))
                {
                    if (optionIdList.Count > 0)
                    {
                        foreach (string optionIdPlusOne in optionIdList)
                        {
                            tempList.Add(optionIdPlusOne + "," + id);
                        }
                    }
                    else
                    {
                        tempList.Add(id.ToString());
                    }
                }

                // The list is replaced, not extended. After each group, every entry holds exactly
                // one id from each group processed so far.
                optionIdList = tempList;
            }
            return optionIdList;
        }

        /// <summary>
        /// Gets the permutations.
        /// </summary>
        /// <param name="level1">The level1.</param>
        /// <param name="level2">The level2.</param>
        /// <returns></returns>
        public List<string> GetPermutations(List<string> level1, List<string> level2)
        {
            // Joins every entry of level1 with every entry of level2. For example, ["1","2"] ×
            // ["5"] gives "1,5" and "2,5". If one side is empty, the other side is returned as the
            // same list instance, not a copy. If both are empty, the result is an empty list.
            List<string> optionIdList = new List<string>();
            if (level1.Count > 0 && level2.Count > 0)
            {
                foreach (string optionLevel1 in level1)
                {
                    foreach (string optionLevel2 in level2)
                    {
                        optionIdList.Add(optionLevel1 + "," + optionLevel2);
                    }
                }
            }
            else if (level1.Count > 0)
            {
                optionIdList = level1;
            }
            else if (level2.Count > 0)
            {
                optionIdList = level2;
            }

            return optionIdList;
        }

        /// <summary>
        /// Gets the search option ids.
        /// </summary>
        /// <param name="searchGroupInformation">SearchGroupInformation</param>
        /// <param name="isAlphabetical">if is an alphabetical Search group is passed</param>
        /// <returns>List of ints</returns>
        public IEnumerable<int> GetSearchOptionIds(GuidedBrowseSearchGroupInformation searchGroupInformation, bool isAlphabetical)
        {
            // Chosen options on the group win. With none chosen, the non-alphabetical case uses
            // every option of the search group, while the alphabetical case returns null. Callers
            // must check for null in that case.
            IEnumerable<int> optionIds = null;

            if (searchGroupInformation.GuidedBrowseSearchGroupSearchOptions.Count == 0)
            {
                if (!isAlphabetical)
                {
                    // The Select is deferred, so the options are loaded, but the ids are projected
                    // only when the result is enumerated.
                    optionIds = GetSearchOptionsBySearchGroupId(searchGroupInformation.GuidedBrowseSearchGroup.SearchGroupId).Select(s => s.Id);
                }
            }
            else
            {
                optionIds = searchGroupInformation.GuidedBrowseSearchGroupSearchOptions.Select(s => s.SearchOptionId);
            }

            return optionIds;
        }

        /// <summary>
        /// Gets the valid prebuilt fixed guided browses with options.
        /// </summary>
        /// <param name="guidedBrowseType">Type of the guided browse.</param>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <param name="searchOptions">The search options.</param>
        /// <returns></returns>
        public PrebuiltGuidedBrowseCollection GetValidPrebuiltFixedGuidedBrowsesWithOptions(GuidedBrowseType guidedBrowseType, int guidedBrowseId, List<int> searchOptions)
        {
            string searchOptionIds = string.Empty;
            // Sorting changes the caller's list in place. The ids are sorted so the LIKE pattern
            // matches the stored order. For example, [7,3] becomes "%-3-%%-7-%".
            searchOptions.Sort();
            foreach (int id in searchOptions)
            {
                // Each id is wrapped as "%-id-%", so an id matches only whole and never as part of
                // another number. For example, 3 does not match inside 13. An empty list gives an
                // empty pattern string.
                searchOptionIds = searchOptionIds + "%-" + id + "-%";
            }
            return DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().GetValidPrebuiltFixedGuidedBrowsesWithOptions(guidedBrowseType, guidedBrowseId, searchOptionIds);
        }

        /// <summary>
        /// Gets the product count.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns></returns>
        public int GetProductCount(GuidedBrowseQueryParameter parameters)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetProductCount(parameters);
        }

        /// <summary>
        /// Loads the fixed guided browses named in a comma-separated id list.
        /// </summary>
        public FixedGuidedBrowseCollection GetFixedGuidedBrowseCollection(string fixedGuidedBrowseIds)
        {
            return DaoFactory.CreateDao<IFixedGuidedBrowseDao>().GetFixedGuidedBrowseCollection(fixedGuidedBrowseIds);
        }

        /// <summary>
        /// Method to export Search Options in Excel format
        /// </summary>
        /// <param name="searchGroup">Search Group</param>
        /// <param name="userName">User Name for whose  Workspace Excel should be prepared</param>
        /// <param name="isSchedularServiceCall">Is service called by Scheduler or not</param>
        /// <param name="batchSize">batch size for which excel file to be generated</param>
        /// <returns>Path of Exported File</returns>
        public string ExportSearchOptionsToExcel(SearchGroup searchGroup, string userName, bool isSchedularServiceCall, int batchSize = 1000)
        {
            // Builds one xlsx workbook holding every search option of the group, one row per
            // option, and saves it to disk. It returns the full physical path of the saved file.
            // When isSchedularServiceCall is false, the code needs an HttpContext because the
            // folder is resolved through Server.MapPath.
            string excelFilePath = string.Empty;
            ExcelFormat format = ExcelFormat.Xlsx;
            using (ExcelEngine xlsEngine = new ExcelEngine())
            {
                IWorkbook book = xlsEngine.Excel.Workbooks.Create();
                book.Version = _productService.GetExcelVersion(format);

                IWorksheet sheet = book.Worksheets[0];
                // Option rows start at row 2. Row 1 is left to whatever PrepareSearchOptionsExcel
                // writes on the sheet.
                int rowIndex = 2;
                int columnIndex = 1;
                var excelUtility = new ExcelUtility();
                excelUtility.PrepareSearchOptionsExcel(sheet, searchGroup);

                /* Get Search Options in batches */
                var completeSearchOptions = new SearchOptionCollection();
                // This asks for a one-row page only to read TotalCount, the number of options in
                // the group. Reading .Value throws InvalidOperationException if the DAO leaves
                // TotalCount unset. A group with zero options gives totalRecords 0, so the loop
                // below never runs and the file holds only what PrepareSearchOptionsExcel wrote.
                var totalRecords = GetSearchOptionsBySearchGroupIdWithPaging(searchGroup.Id, string.Empty, 0, 1).TotalCount.Value;

                // The paging indexes are 1-based and inclusive at both ends. With batchSize 1000
                // and 2500 options the calls ask for 1-1000, 1001-2000 and 2001-3000. The last
                // call simply returns the remaining 500.
                int startIndex = 1;
                // The first batch ends at batchSize, inclusive.
                int endIndex = batchSize;
                while (startIndex <= totalRecords)
                {
                    completeSearchOptions.AddRange(GetSearchOptionsBySearchGroupIdWithPaging(searchGroup.Id, string.Empty, startIndex, endIndex));
                    // The next start always sits one past the previous end, so batches never
                    // overlap. No option is added twice as long as the underlying order stays
                    // stable between calls.
                    startIndex = endIndex + 1;
                    endIndex = endIndex + batchSize;
                }

                // The parent group is looked up once and reused for every row. All options of one
                // group share the same parent group.
                SearchGroup parentSearchGroup = searchGroup.ParentSearchGroupId.HasValue ? GetSearchGroup(searchGroup.ParentSearchGroupId.Value) : null;

                foreach (SearchOption searchOption in completeSearchOptions)
                {
                    // This collects the parents of each option. The ids of the parent options
                    // linked to it are joined into one comma-separated list and loaded in a single
                    // call. That is one query pair per option, so the export cost grows with the
                    // option count.
                    SearchOptionCollection searchOptionCollection =
                        GetSearchOptions(
                            StringHelper.GetCommaSeparatedString(
                                GetSearchOptionToSearchOptionsByChildOptionId(searchOption.Id).Select(
                                    option => option.ParentSearchOptionId).ToList()));
                    RenderSearchOptionRow(sheet, parentSearchGroup, searchOption, searchOptionCollection, rowIndex, columnIndex);
                    // columnIndex is passed by value, so each row starts again at column 1. Only
                    // the row moves forward.
                    rowIndex++;
                }

                // The path is resolved after all rows are rendered. If the folder cannot be
                // created, the error is raised after the whole sheet has been built in memory.
                excelFilePath = GetSearchOptionFilePath(searchGroup, format, isSchedularServiceCall);

                try
                {
                    book.SaveAs(excelFilePath);
                }
                catch (UnauthorizedAccessException)
                {
                    throw new MelraDexException("User does not have permission to save excel files to path : " + excelFilePath);
                }
            }

            return excelFilePath;
        }

        /// <summary>
        /// Method to render Search Option Row
        /// </summary>
        /// <param name="worksheet">Worksheet to render row</param>
        /// <param name="parentSearchGroup">Parent Search Group Collection</param>
        /// <param name="searchOption">Represents the Search Option entity to render</param>
        /// <param name="optionCollection">Option Collection to render</param>
        /// <param name="rowIndex">Row Index</param>
        /// <param name="columnIndex">Column Index</param>
        public void RenderSearchOptionRow(IWorksheet worksheet, SearchGroup parentSearchGroup, SearchOption searchOption, SearchOptionCollection optionCollection, int rowIndex, int columnIndex)
        {
            // Fixed column order: Id, Name, SortOrder, Enabled, parent group, parent options. A
            // reader of the sheet depends on this order, so any column added must go at the end or
            // every later column shifts. Numbers and the bool are written with the invariant
            // culture, so the text does not change with the server locale.
            worksheet.Range[rowIndex, columnIndex++].Value = searchOption.Id.ToString(CultureInfo.InvariantCulture);
            worksheet.Range[rowIndex, columnIndex++].Value = searchOption.Name;
            worksheet.Range[rowIndex, columnIndex++].Value = searchOption.SortOrder.ToString(CultureInfo.InvariantCulture);
            worksheet.Range[rowIndex, columnIndex++].Value = searchOption.Enabled.ToString(CultureInfo.InvariantCulture);
            // The parent group is written as "Name (Id)", for example "Colours (12)". The cell is
            // empty when the group has no parent.
            worksheet.Range[rowIndex, columnIndex++].Value = parentSearchGroup != null ? string.Format("{0} ({1})", parentSearchGroup.Name, parentSearchGroup.Id) : string.Empty;
            // Parent options are written as "Name (Id)" joined by commas, for example "Red
            // (3),Blue (7)". An option with no parents gets an empty list.
            worksheet.Range[rowIndex, columnIndex++].Value = StringHelper.GetSeparatedString(optionCollection.Select(option => string.Format("{0} ({1})", option.Name, option.Id)), optionDetail => optionDetail, ','.ToString());
        }

        /// <summary>
        /// Returns File Physical path
        /// </summary>
        /// <param name="searchGroup">Represents the search group for which physical file path is needed</param>
        /// <param name="format">Excel Format</param>
        /// <param name="isSchedulerServiceCall">Is the service call made from The Scheduler Service</param>
        /// <returns>Physical path of the excel file</returns>
        private string GetSearchOptionFilePath(SearchGroup searchGroup, ExcelFormat format, bool isSchedulerServiceCall)
        {
            // Web calls save under the mapped virtual folder ~/Platform/Excel/Temp. Scheduler
            // calls save under a SearchOptionsExcelReport folder next to the executing assembly,
            // because no HttpContext exists there.
            string folderPath = string.Empty;

            if (!isSchedulerServiceCall)
            {
                folderPath = HttpContext.Current.Server.MapPath(FileSaveVirtualPath);
            }
            else
            {
                folderPath = Path.Combine(Path.GetDirectoryName((Assembly.GetExecutingAssembly().Location)), SearchOptionsExcelReportFolderName);
            }

            // The folder is created on first use. A permission failure becomes MelraDexException
            // with the folder path.
            if (!Directory.Exists(folderPath))
            {
                try
                {
                    Directory.CreateDirectory(folderPath);
                }
                catch (UnauthorizedAccessException)
                {
                    throw new MelraDexException("User does not have permission to create the folder to store excel files. path : " + folderPath);
                }
            }

            // The file name is prefix_groupId_groupName_time.extension. The time uses
            // dd_MM_yy_hh_mm_tt, a 12-hour clock with AM/PM and a resolution of one minute. Two
            // exports of the same group within one minute therefore get the same path, and the
            // later save replaces the earlier file.
            string fileName = string.Format("{0}_{1}_{2}_{3}.{4}", SearchOptionsFilePrefix, searchGroup.Id, StringHelper.FormatContentName(searchGroup.Name), DateTime.Now.ToString("dd_MM_yy_hh_mm_tt", CultureInfo.InvariantCulture), _productService.GetFileExtension(format));

            // The group name is formatted as the product exports format theirs, so slashes and the
            // other characters that file names can't hold become "_". "&" is replaced with "_" too.
            return Path.Combine(folderPath, fileName.Replace("&", "_"));
        }

        /// <summary>
        /// Gets the search groups.
        /// </summary>
        /// <param name="ids">The ids.</param>
        /// <returns></returns>
        public SearchGroupCollection GetSearchGroups(string ids)
        {
            return DaoFactory.CreateDao<ISearchGroupDao>().GetSearchGroupsByIdList(ids);
        }

        public int GetCategorySearchGroupDisplayOptions(bool showInMatrix, bool showInComparePage)
        {
            // The two flags are combined into one bit mask, starting from 0. With both false the
            // result is 0. The result is the value that IsCategorySearchGroupDisplayOptionEnabled
            // tests.
            int options = 0;
            if (showInMatrix)
            {
                options = options | (int)CategorySearchGroupDisplayOption.ShowInMatrix;
            }

            if (showInComparePage)
            {
                options = options | (int)CategorySearchGroupDisplayOption.ShowInComparePage;
            }
            return options;
        }

        /// <summary>
        /// States whether category search group display option contains a specific display option value.
        /// </summary>
        /// <param name="displayOptionsValue">All the display options values combined as a single integer value.
        /// One or more bits is set for all the enabled memebers.</param>
        /// <param name="displayOption">The display option value to verify for contains in <paramref name="displayOptionsValue"/>.</param>
        /// <returns>True if a  the value of <paramref name="displayOption"/> is found in <paramref name="displayOptionsValue"/>;false, otherwise.</returns>
        public bool IsCategorySearchGroupDisplayOptionEnabled(int displayOptionsValue, CategorySearchGroupDisplayOption displayOption)
        {
            // All bits of displayOption must be set, not just one. Value 3 contains option 1 and
            // option 2. Value 1 does not contain a combined value of 3. A displayOption of 0
            // always returns true.
            return (displayOptionsValue & (Int32)displayOption) == (Int32)displayOption;
        }

        /// <summary>
        /// Gets the category search groups by category id and display option.
        /// </summary>
        /// <param name="categoryIds">The category ids to filter.</param>
        /// <param name="displayOption">The display option.</param>
        /// <returns>Returns collection of CategorySearchGroup entities.</returns>
        public CategorySearchGroupCollection GetCategorySearchGroupsByCategoryIdDisplayOption(string categoryIds, int displayOption)
        {
            return DaoFactory.CreateDao<ICategorySearchGroupDao>().GetCategorySearchGroupsByCategoryIdDisplayOption(categoryIds, displayOption);
        }

        /// <summary>
        /// Get Search Categories For a Site
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <returns>Collection of Search Categories</returns>
        public CategoryCollection GetSearchCategories(int siteId)
        {
            return DaoFactory.CreateDao<ICategoryDao>().GetSearchCategories(siteId);
        }

        /// <summary>
        /// Gets the guided browse permutation.
        /// </summary>
        /// <param name="guidedBrowseType">Type of the guided browse.</param>
        /// <param name="guidedBrowseId">The guided browse id.</param>
        /// <returns></returns>
        public PrebuiltGuidedBrowseCollection GetPrebuiltGuidedBrowsePermutations(GuidedBrowseType guidedBrowseType, int guidedBrowseId)
        {
            return DaoFactory.CreateDao<IPrebuiltGuidedBrowseDao>().GetPrebuiltGuidedBrowsePermutations(guidedBrowseType, guidedBrowseId);
        }

        /// <summary>
        /// Gets the updated search options.
        /// </summary>
        /// <param name="limit">The limit.</param>
        /// <returns></returns>
        public SearchOptionCollection GetUpdatedSearchOptions(int limit)
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetUpdatedSearchOptions(limit);
        }

        /// <summary>
        /// Updates the modified status of search options.
        /// </summary>
        /// <param name="searchOptIds">The search opt ids.</param>
        /// <param name="modifiedStatus">if set to <c>true</c> [modified status].</param>
        public void UpdateModifiedStatusOfSearchOptions(string searchOptIds, Boolean modifiedStatus)
        {
            DaoFactory.CreateDao<ISearchOptionDao>().UpdateModifiedStatusOfSearchOptions(searchOptIds, modifiedStatus);
        }

        /// <summary>
        /// Gets the product search option by product id and search option id.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="searchOptionId">The search option id.</param>
        /// <returns></returns>
        public ProductSearchOption GetProductSearchOptionByProductIdAndSearchOptionId(int productId, int searchOptionId)
        {
            return DaoFactory.CreateDao<IProductSearchOptionDao>().GetProductSearchOptionByProductIdAndSearchOptionId(productId, searchOptionId);
        }

        /// <summary>
        /// Gets the updated search groups.
        /// </summary>
        /// <param name="limit">The limit.</param>
        /// <returns></returns>
        public SearchGroupCollection GetUpdatedSearchGroups(int limit)
        {
            return DaoFactory.CreateDao<ISearchGroupDao>().GetUpdatedSearchGroups(limit);
        }

        /// <summary>
        /// Updates the modified status of search groups.
        /// </summary>
        /// <param name="searchGroupIds">The search group ids.</param>
        /// <param name="modifiedStatus">if set to <c>true</c> [modified status].</param>
        public void UpdateModifiedStatusOfSearchGroups(string searchGroupIds, Boolean modifiedStatus)
        {
            DaoFactory.CreateDao<ISearchGroupDao>().UpdateModifiedStatusOfSearchGroups(searchGroupIds, modifiedStatus);
        }

        /// <summary>
        /// Gets the maximum sort order of search options.
        /// </summary>
        /// <returns></returns>
        public int GetMaxSortOrderOfSearchOptions()
        {
            return DaoFactory.CreateDao<ISearchOptionDao>().GetMaxSortOrderOfSearchOptions();
        }

        /// <summary>
        /// Determines whether the value is odd.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        public static bool IsOdd(int value)
        {
            // Uses the remainder, which is -1 for negative odd values. For example, -3 counts as
            // odd, and 0 counts as even.
            return (value % 2) != 0;
        }
    }
}
