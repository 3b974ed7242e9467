using System.Linq;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Services
{
    /// <summary>
    /// The IExhibition interface.
    /// </summary>
    public interface IExhibitionService
    {
        #region Public Methods

        #region Save Methods

        #region SaveExhibition Method

        /// <summary>
        /// The SaveExhibition method saves the values of an exhibition.
        /// </summary>
        /// <param name="exhibition">The exhibition.</param>
        void SaveExhibition(Exhibition exhibition);

        #endregion

        #region SaveExhibitionCategoryInformation Method

        /// <summary>
        /// Saves new exhibition category and exhibition category information.
        /// </summary>
        /// <param name="exhibitionCategory"></param>
		/// <param name="fixedUrl"></param>
        void SaveExhibitionCategoryInformation(ExhibitionCategory exhibitionCategory, FixedUrl fixedUrl);
        #endregion

        #region SaveExhibitionCategoryToExhibitionVendor Method

        /// <summary>
        /// This saves the exhibition category to exhibition vendor.
        /// </summary>
        void SaveExhibitionCategoryToExhibitionVendor(ExhibitionCategoryToExhibitionVendor exhibitionCategoryVendor);

        #endregion

        #region SaveExhibitionInformation Method

        /// <summary>
        /// Saves new exhibition and information.
        /// </summary>
        /// <param name="exhibition"></param>
        /// <param name="fixedUrl"></param>
        void SaveExhibitionInformation(Exhibition exhibition, FixedUrl fixedUrl);

        #endregion

        #region SaveExhibitionVendorInformation Method

        /// <summary>
        /// Saves vendor information together with the vendor's fixed URL in one call.
        /// </summary>
        void SaveExhibitionVendorInformation(ExhibitionVendorInformation exhibitionVendorInformation, FixedUrl fixedUrl);

        #endregion

        #region SaveExhibitionVendor Method

        /// <summary>
        /// Saves only the vendor entity. Use SaveExhibitionVendorInformation when the fixed URL
        /// must be saved as well.
        /// </summary>
        void SaveExhibitionVendor(ExhibitionVendor exhibitionVendor);

        #endregion

        #region SaveExhibitionSpecial Method

        /// <summary>
        /// The SaveExhibitionSpecial method adds an exhibition vendor's special.
        /// </summary>
        /// <param name="exhibitionVendorSpecial">The vendorSpecial.</param>
        void SaveExhibitionVendorSpecial(ExhibitionVendorSpecial exhibitionVendorSpecial);

        #endregion

        #endregion

        #region Get Methods

        #region GetExhibition Methods

        /// <summary>
        /// The GetExhibition method retrieves an exhibition by its unique id from the database
        /// </summary>
        /// <param name="exhibitionId">The exhibition identifier.</param>
        /// <returns>Exhibition</returns>
        Exhibition GetExhibition(int exhibitionId);

        #endregion

        #region GetExhibitionsByArticleId Method

        /// <summary>
        /// The GetExhibitionsByArticleId method retrieves the exhibitions for the specified article.
        /// </summary>
        /// <param name="articleId">Article ID</param>
        /// <returns>ExhibitionCollection</returns>
        ExhibitionCollection GetExhibitionsByArticleId(int articleId);
        #endregion

		#region GetExhibitionCategoryByExhibitionIdList Method

		/// <summary>
		/// Despite the "List" suffix, this takes a single exhibition id.
		/// </summary>
		ExhibitionCategoryCollection GetExhibitionCategoryByExhibitionIdList(int exhibitionId);

		#endregion

		#region GetExhibitionCategoriesByExhibitionIdPageList Method

		/// <summary>
		/// Paged by start and end index, not by page index and size like the vendor and special
		/// queries.
		/// </summary>
		ExhibitionCategoryCollection GetExhibitionCategoriesByExhibitionIdPageList(int exhibitionId, int startIndex, int endIndex);

		#endregion

        #region GetExhibitionCategoriesByExhibitionId Method
        /// <summary>
        /// The GetExhibitionCategoriesByExhibitionId retrieves all the exhibition categories for an exhibition.
        /// </summary>
		/// <param name="exhibitionId">ExhibitionId that is to be matched</param>
        /// <returns>Exhibition Category Collection</returns>
        ExhibitionCategoryCollection GetExhibitionCategoriesByExhibitionId(int exhibitionId);
        #endregion

        #region GetExhibitionCategory Method

        /// <summary>
        /// The GetExhibitionCategory method retrieves an exhibition category by its unique id from the database
        /// </summary>
        /// <param name="exhibitionCategoryId"> ExhibitionCategoryId to be matched</param>
        /// <returns>ExhibitionCategory</returns>
        ExhibitionCategory GetExhibitionCategory(int exhibitionCategoryId);

        #endregion

        #region GetExhibitionCategoryToExhibitionVendorById Method

        /// <summary>
        /// The GetExhibitionCategoryVendorById method retrieves an exhibition category vendor by its unique id from the database
        /// </summary>
        /// <param name="exhibitionCategoryToExhibitionVendorId">ExhibitionCategoryToExhibitionVendorId to be matched</param>
        /// <returns>ExhibitionCategoryToExhibitionVendorById</returns>
        ExhibitionCategoryToExhibitionVendor GetExhibitionCategoryToExhibitionVendorById(int exhibitionCategoryToExhibitionVendorId);
        #endregion

        #region GetExhibitionCategoryToExhibitionVendorsByVendorIdList Method

        /// <summary>
        /// The GetExhibitionCategoryToExhibitionVendorCollectionByVendorIdList 
        /// retrieves the exhibition-category-to-exhibition-vendor(s) for the specific ids from the database
        /// </summary>
        /// <param name="exhibitionVendorId">ExhibitionVendorId to be matched</param>
        /// <returns>ExhibitionCategoryToExhibitionVendorCollection</returns>
        ExhibitionCategoryToExhibitionVendorCollection GetExhibitionCategoryToExhibitionVendorCollectionByVendorIdList(int exhibitionVendorId);

        #endregion

        #region GetExhibitionCategoryToExhibitionVendorsByExhibitionCategoryId Method

        /// <summary>
        /// The GetExhibitionCategoryToExhibitionVendorsByExhibitionCategoryId method retrieves the vendors associated to an exhibition category.
        /// </summary>
        /// <param name="exhibitionCategoryId">ExhibitionCategoryId that is to be matched</param>
        /// <returns>ExhibitionCategoryToExhibitionVendorCollection</returns>
        ExhibitionCategoryToExhibitionVendorCollection GetExhibitionCategoryToExhibitionVendorsByExhibitionCategoryId(int exhibitionCategoryId);
        #endregion

        #region GetExhibitionVendorByArticle
        /// <summary>
        /// The GetExhibitionVendor
        /// </summary>
        /// <param name="articleId"></param>
        /// <returns></returns>
        ExhibitionVendor GetExhibitionVendorByArticle(int articleId);
        #endregion

        #region GetExhibitionVendorById Method

        /// <summary>
        /// The GetExhibitionVendorById method retrieves an exhibition vendor by its unique id from the database.
        /// </summary>
        /// <param name="exhibitionVendorId">The exhibitionVendor id.</param>
        /// <returns>ExhibitionVendor</returns>
        ExhibitionVendor GetExhibitionVendorById(int exhibitionVendorId);

        #endregion

        #region GetExhibitionVendorsByExhibitionCategoryId Method

        /// <summary>
        /// The GetExhibitionVendorsByExhibitionCategoryId method retrieves vendors that are associated with an exhibition category.
        /// </summary>
        /// <param name="exhibitionCategoryId">ExhibitionCategoryId that is to be matched</param>
        /// <returns>ExhibitionVendorCollection</returns>
        ExhibitionVendorCollection GetExhibitionVendorsByExhibitionCategoryIdList(int exhibitionCategoryId);

        #endregion

        #region GetExhibitionVendorsByExhibitionCategoryIdPageIndexPageSize Method

        /// <summary>
        /// The GetExhibitionVendorsByMapCategoryIdPageIndexPageSize method retrieves the vendors associated to an exhibition category.
        /// </summary>
        /// <param name="exhibitionCategoryId">ExhibitionCategoryId that is to be matched</param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns>ExhibitionVendorCollection</returns>
        ExhibitionVendorCollection GetExhibitionVendorsByExhibitionCategoryIdPageIndexPageSizeList(int exhibitionCategoryId, int pageIndex, int pageSize);

        #endregion

		#region GetExhibitionVendorsByExhibitionIdPage Method

		/// <summary>
		/// Paged by start and end index, unlike
		/// GetExhibitionVendorsByExhibitionCategoryIdPageIndexPageSizeList.
		/// </summary>
		ExhibitionVendorCollection GetExhibitionVendorsByExhibitionIdPage(int exhibitionId, int startIndex, int endIndex);

		#endregion

        #region GetExhibitionVendorSpecialById Method

        /// <summary>
        /// The GetExhibitionVendorSpecialById method retrieves an exhibition vendorSpecial by its unique id from the database.
        /// </summary>
        /// <param name="exhibitionVendorSpecialId">The exhibitionVendorSpecial id.</param>
        /// <returns>ExhibitionVendorSpecial</returns>
        ExhibitionVendorSpecial GetExhibitionVendorSpecialById(int exhibitionVendorSpecialId);

        #endregion

        #region GetExhibitionVendorSpecialsByExhibitionVendorId Method

        /// <summary>
        /// The GetExhibitionVendorSpecialsByExhibitionVendorId method retrieves the collection of exhibition vendor specials for the specified exhibitionVendorId.
        /// </summary>
        /// <param name="exhibitionVendorId">The exhibitionVendor id.</param>
        /// <returns>ExhibitionVendorSpecialCollection.</returns>
        ExhibitionVendorSpecialCollection GetExhibitionVendorSpecialsByExhibitionVendorId(int exhibitionVendorId);

        #endregion

        #region GetExhibitionVendorSpecialsByExhibitionVendorIdPageIndexPageSize Method

        /// <summary>
        /// The GetExhibitionVendorSpecialsByExhibitionVendorIdPageIndexPageSize method retrieves the exhibition-vendor-special(s) for the specified exhibitionVendorId.
        /// </summary>
        /// <param name="exhibitionVendorId">The exhibitionVendor id.</param>
        /// <param name="pageIndex"></param>
        /// <param name="pageSize"></param>
        /// <returns>ExhibitionVendorSpecialCollection.</returns>
        ExhibitionVendorSpecialCollection GetExhibitionVendorSpecialsByExhibitionVendorIdPageIndexPageSizeList(int exhibitionVendorId, int pageIndex, int pageSize);

        #endregion

        #region GetExhibitionBySiteIdPageList Method

		/// <summary>
		/// Paged by start and end index within one site.
		/// </summary>
		ExhibitionCollection GetExhibitionBySiteIdPageList(int siteId, int startIndex, int endIndex);

        #endregion

        #region GetExhibitionVendorsByVendorIds Method

        /// <summary>
        /// Vendor ids come in as a single string.
        /// </summary>
        ExhibitionVendorCollection GetExhibitionVendorsByVendorIds(string vendorIds);

        #endregion

        #endregion

        #region Delete Methods

        #region DeleteExhibition Method

        /// <summary>
        /// The DeleteExhibition method marks the exhibition, including its exhibition categories and exhibition vendors, 
        /// is_deleted as True. This method does not physically delete the record from the database.
        /// </summary>
        /// <param name="exhibitionId">The exhibition identifier.</param>
        void DeleteExhibition(int exhibitionId);

        #endregion

        #region DeleteExhibitionInformation Method

        /// <summary>
        /// Delete an exhibition all of it's exhibition categories.
        /// </summary>
        /// <param name="exhibitionId"></param>
        void DeleteExhibitionInformation(int exhibitionId);

        #endregion

		#region DeleteExhibitionsBySiteId Method

		/// <summary>
		/// Removes exhibitions site-wide. The related category, vendor and special deletes are
		/// separate calls.
		/// </summary>
		void DeleteExhibitionsBySiteId(int siteId);

		#endregion

        #region DeleteExhibitionCategory Method

        /// <summary>
        /// The DeleteExhibitionCategory method marks the exhibition category, including it's reference in exhibition vendors, as is_deleted true in the database. 
        /// This method does not physically delete the record from the database.
        /// </summary>
        /// <param name="exhibitionCategoryId">The exhibition category identifier.</param>
        void DeleteExhibitionCategory(int exhibitionCategoryId);
        #endregion

        #region DeleteExhibitionCategoryBySite Method

        /// <summary>
        /// This method marks the exhibtion category, as is_deleted true. This method physically delete the
        /// record from the database.
        /// </summary>
        /// <param name="siteId"></param>
        void DeleteExhibitionCategoryBySiteId(int siteId);

        #endregion

        #region DeleteExhibitionCategoryToExhibitionVendorsByExhibitionCategoryId Method

        /// <summary>
        /// The DeleteExhibitionCategoryToExhibitionVendorsByExhibitionId method marks the exhibition category vendors associated
        /// to an exhibition as is_deleted true. This method does not physically delete the record from the database.
        /// </summary>
        /// <param name="exhibitionId">The exhibition identifier.</param>
        void DeleteExhibitionCategoryToExhibitionVendorsByExhibitionId(int exhibitionId);

        #endregion

        #region DeleteExhibitionCategoryToExhibitionVendor Method

        /// <summary>
        /// Deletes an Exhibition-Category-To-Exhibition-Vendor(s) from the database for the specified id.
        /// </summary>
        /// <param name="exhibitionCategoryVendorId">ExhibitionCategoryVendorId of the ExhibitionCategoryVendor to delete</param>
        void DeleteExhibitionCategoryToExhibitionVendor(int exhibitionCategoryVendorId);

        #endregion

        #region DeleteExhibitionCategoryToExhibitionVendorById Method
        /// <summary>
        /// Deletes an Exhibition Category Vendor from the database for the specified id.
        /// </summary>
        /// <param name="exhibitionVendorId">ExhibitionVendorId of the ExhibitionCategoryVendor to delete</param>
        void DeleteExhibitionCategoryToExhibitionVendorById(int exhibitionVendorId);
        #endregion

        #region DeleteExhibitionCategoryVendorBySiteId Method
        /// <summary>
        /// The DeleteExhibitionCategoryVendorBySiteId method deletes the exhibition category to exhibition vendor for the specified site 
        /// from the database.
        /// </summary>
        /// <param name="siteId">The site identifier.</param>
        void DeleteExhibitionCategoryToExhibitionVendorBySiteId(int siteId);
        #endregion

        #region DeleteExhibitionVendorById Method

        /// <summary>
        /// The DeleteExhibitionVendorById method marks the vendor as is_deleted true 
        /// in the database. This method does not physically delete the record from the database.
        /// </summary>
        /// <param name="exhibitionVendorId">The exhibition vendor id.</param>
        void DeleteExhibitionVendorById(int exhibitionVendorId);

        #endregion

        #region DeleteExhibitionVendorBySiteId Method

        /// <summary>
        /// The DeleteExhibitionVendorBySiteId method marks the exhibition vendor and its associated exhibition category vendors, as is_deleted true 
        /// in the database. This method does physically delete the record from the database.
        /// </summary>
        /// <param name="siteId">The site identifier.</param>
        void DeleteExhibitionVendorBySiteId(int siteId);

        #endregion

        #region DeleteExhibitionVendorSpecialById Method

        /// <summary>
        /// The DeleteExhibitionVendorSpecialById method marks the exhibition vendor's special as is_deleted true in the
        /// database. This method does not physically delete the record from the database.
        /// </summary>
        /// <param name="exhibitionVendorSpecialId">The exhibition vendorSpecial id</param>
        void DeleteExhibitionVendorSpecialById(int exhibitionVendorSpecialId);

        #endregion

        #region DeleteExhibitionVendorSpecialBySiteId Method

        /// <summary>
        /// Site-wide counterpart of DeleteExhibitionVendorSpecialById.
        /// </summary>
        void DeleteExhibitionVendorSpecialBySiteId(int siteId);

        #endregion

        #endregion

        #endregion
    }
}
