/*
 * Gives callers access to exhibitions, their categories, vendors, vendor specials and the
 * category-to-vendor link rows, mostly by creating the matching DAO and passing the arguments
 * straight to it. The three Save...Information methods save an entity and then point a FixedUrl at
 * it inside the same TransactionScope. Each save refreshes the FixedUrl's ContentId and query
 * string, but its Url path is built, from ids and formatted names, only when the FixedUrl's Id is
 * 0. The cascading deletes remove dependent rows before the row they refer to.
 * DeleteExhibitionInformation nests the vendor and category deletes so that one transaction covers
 * the whole removal.
 */
using System;
using System.Globalization;
using System.Transactions;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;
using System.Linq;

namespace MelraDex.Core.Services;

/// <summary>
/// Declares no fields, so nothing is cached between calls; each method fetches its DAOs and
/// SiteService from the factories when it runs.
/// </summary>
public class ExhibitionService : ServiceBase, IExhibitionService
{
    public Exhibition GetExhibition(int exhibitionId)
    {
        return DaoFactory.CreateDao<IExhibitionDao>().GetById(exhibitionId);
    }

    public void SaveExhibition(Exhibition exhibition)
    {
        DaoFactory.CreateDao<IExhibitionDao>().Save(exhibition);
    }

    public void SaveExhibitionVendor(ExhibitionVendor exhibitionVendor)
    {
        DaoFactory.CreateDao<IExhibitionVendorDao>().Save(exhibitionVendor);
    }

    public void DeleteExhibition(int exhibitionId)
    {
        // Removes only the exhibition row; DeleteExhibitionInformation is the method that first
        // clears its categories, vendors, links and category URLs.
        DaoFactory.CreateDao<IExhibitionDao>().DeleteById(exhibitionId);
    }

    public void DeleteExhibitionsBySiteId(int siteId)
    {
        // This is one DAO call with no TransactionScope here, and the other site-wide deletes near
        // the end work the same way, so a caller clearing a site picks their order and any
        // surrounding transaction.
        DaoFactory.CreateDao<IExhibitionDao>().DeleteExhibitionsBySiteId(siteId);
    }

    /// <summary>
    /// startIndex and endIndex go to the DAO unchanged; this layer does no bounds checks or paging
    /// arithmetic.
    /// </summary>
    public ExhibitionCollection GetExhibitionBySiteIdPageList(int siteId, int startIndex, int endIndex)
    {
        return DaoFactory.CreateDao<IExhibitionDao>().GetExhibitionBySiteIdPageList(siteId, startIndex, endIndex);
    }

    /// <summary>
    /// Makes the same DAO call as GetExhibitionCategoriesByExhibitionId, so both return the same
    /// categories.
    /// </summary>
    public ExhibitionCategoryCollection GetExhibitionCategoryByExhibitionIdList(int exhibitionId)
    {
        return DaoFactory.CreateDao<IExhibitionCategoryDao>().GetExhibitionCategoriesByExhibitionId(exhibitionId);
    }

    public ExhibitionCategory GetExhibitionCategory(int exhibitionCategoryId)
    {
        return DaoFactory.CreateDao<IExhibitionCategoryDao>().GetById(exhibitionCategoryId);
    }

    public void SaveExhibitionCategoryInformation(ExhibitionCategory exhibitionCategory, FixedUrl fixedUrl)
    {
        IExhibitionCategoryDao exhibitionCategoryDao = DaoFactory.CreateDao<IExhibitionCategoryDao>();
        SiteService siteService = ServiceFactory.CreateService<SiteService>();
        // The category save and the URL save share this scope, so if SaveFixedUrl throws, Complete
        // is never reached and the category save rolls back too.
        using (TransactionScope scope = new TransactionScope())
        {
            // Saved first because ContentId and the query string read exhibitionCategory.Id after
            // the save; for example, a category with Id 7 in exhibition 12 gives the query string
            // "excatid=7&exid=12".
            exhibitionCategoryDao.Save(exhibitionCategory);
            fixedUrl.ContentId = exhibitionCategory.Id;
            fixedUrl.QueryString = String.Format(CultureInfo.InvariantCulture, "excatid={0}&exid={1}", exhibitionCategory.Id, exhibitionCategory.ExhibitionId);
            // A FixedUrl with Id 0 gets a newly built path. An existing one keeps its Url, so
            // renaming the exhibition or category leaves a published path as it was, although its
            // query string and ContentId are still rewritten.
            if (fixedUrl.Id == 0)
            {
                // Loads the parent exhibition for its name; with exhibition 12 and category 7 the
                // path becomes "/12-{formatted exhibition name}/7-{formatted category name}/".
                Exhibition exhibition = GetExhibition(exhibitionCategory.ExhibitionId);
                fixedUrl.Url = string.Format(CultureInfo.InvariantCulture, "/{0}-{1}/{2}-{3}/", exhibition.Id.ToString(CultureInfo.InvariantCulture), StringHelper.FormatUrl(exhibition.Name), exhibitionCategory.Id.ToString(CultureInfo.InvariantCulture), StringHelper.FormatUrl(exhibitionCategory.Name));
            }
            siteService.SaveFixedUrl(fixedUrl);
            scope.Complete();
        }
    }

    public void DeleteExhibitionVendorById(int exhibitionVendorId)
    {
        // One scope covers the vendor's specials, its category links, its ExhibitionVendor
        // FixedUrl and finally the vendor row, so dependent rows are gone before the row they
        // point at, and a failure partway through rolls back every step.
        using (TransactionScope scope = new TransactionScope())
        {
            IExhibitionVendorSpecialDao exhibitionVendorSpecialDao = DaoFactory.CreateDao<IExhibitionVendorSpecialDao>();
            foreach (ExhibitionVendorSpecial exhibitionVendorSpecial in exhibitionVendorSpecialDao.GetExhibitionVendorSpecialsByExhibitionVendorIdList(exhibitionVendorId))
            {
                exhibitionVendorSpecialDao.Delete(exhibitionVendorSpecial);
            }

            IExhibitionCategoryToExhibitionVendorDao exhibitionCategoryToExhibitionVendorDao = DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>();
            // Links are read for this vendor id and then deleted one at a time by their own Id.
            foreach(ExhibitionCategoryToExhibitionVendor categoryVendor in exhibitionCategoryToExhibitionVendorDao.GetExhibitionCategoryToExhibitionVendorsByExhibitionVendorId(exhibitionVendorId))
            {
                exhibitionCategoryToExhibitionVendorDao.DeleteById(categoryVendor.Id);
            }

            ServiceFactory.CreateService<SiteService>().DeleteFixedUrlByContentTypeAndContentId(ContentType.ExhibitionVendor, exhibitionVendorId);
            // The vendor row goes last, after every row that carries its id.
            DaoFactory.CreateDao<IExhibitionVendorDao>().DeleteById(exhibitionVendorId);
            scope.Complete();
        }
    }

    public ExhibitionVendor GetExhibitionVendorById(int exhibitionVendorId)
    {
        return DaoFactory.CreateDao<IExhibitionVendorDao>().GetById(exhibitionVendorId);
    }

    public ExhibitionCategoryToExhibitionVendorCollection GetExhibitionCategoryToExhibitionVendorCollectionByVendorIdList(int exhibitionVendorId)
    {
        return DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>().GetExhibitionCategoryToExhibitionVendorsByExhibitionVendorId(exhibitionVendorId);
    }

    public ExhibitionVendorCollection GetExhibitionVendorsByExhibitionCategoryIdList(int exhibitionCategoryId)
    {
        return DaoFactory.CreateDao<IExhibitionVendorDao>().GetExhibitionVendorsByExhibitionCategoryIdList(exhibitionCategoryId);
    }

    public ExhibitionVendorCollection GetExhibitionVendorsByExhibitionCategoryIdPageIndexPageSizeList(int exhibitionCategoryId, int pageIndex, int pageSize)
    {
        return DaoFactory.CreateDao<IExhibitionVendorDao>().GetExhibitionVendorsByExhibitionCategoryIdPageIndexPageSizeList(exhibitionCategoryId, pageIndex, pageSize);
    }

    public ExhibitionCategoryCollection GetExhibitionCategoriesByExhibitionId(int exhibitionId)
    {
        return DaoFactory.CreateDao<IExhibitionCategoryDao>().GetExhibitionCategoriesByExhibitionId(exhibitionId);
    }

    /// <summary>
    /// Deletes a single link row by that row's own Id; SaveExhibitionVendorInformation passes link
    /// ids to it.
    /// </summary>
    public void DeleteExhibitionCategoryToExhibitionVendorById(int exhibitionVendorId)
    {
        DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>().DeleteById(exhibitionVendorId);
    }

    public void SaveExhibitionCategoryToExhibitionVendor(ExhibitionCategoryToExhibitionVendor exhibitionCategoryVendor)
    {
        DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>().Save(exhibitionCategoryVendor);
    }

    public void SaveExhibitionInformation(Exhibition exhibition, FixedUrl fixedUrl)
    {
        IExhibitionDao exhibitionDao = DaoFactory.CreateDao<IExhibitionDao>();
        SiteService siteService = ServiceFactory.CreateService<SiteService>();
        using (TransactionScope scope = new TransactionScope())
        {
            // Same save-then-URL order as SaveExhibitionCategoryInformation; exhibition 12 with
            // ArticleId 40 gets the query string "exid=12&aid=40" and, when the FixedUrl is new,
            // the path "/12-{formatted name}/".
            exhibitionDao.Save(exhibition);
            fixedUrl.ContentId = exhibition.Id;
            fixedUrl.QueryString = String.Format(CultureInfo.InvariantCulture, "exid={0}&aid={1}", exhibition.Id, exhibition.ArticleId);
            if (fixedUrl.Id == 0)
            {
                fixedUrl.Url = string.Format(CultureInfo.InvariantCulture, "/{0}-{1}/", 
                    exhibition.Id.ToString(CultureInfo.InvariantCulture), 
                    StringHelper.FormatUrl(exhibition.Name));
            }

            siteService.SaveFixedUrl(fixedUrl);

            scope.Complete();
        }
    }

    public ExhibitionVendorSpecial GetExhibitionVendorSpecialById(int exhibitionVendorSpecialId)
    {
        return DaoFactory.CreateDao<IExhibitionVendorSpecialDao>().GetById(exhibitionVendorSpecialId);
    }

    public void SaveExhibitionVendorSpecial(ExhibitionVendorSpecial exhibitionVendorSpecial)
    {
        DaoFactory.CreateDao<IExhibitionVendorSpecialDao>().Save(exhibitionVendorSpecial);
    }

    public ExhibitionVendorSpecialCollection GetExhibitionVendorSpecialsByExhibitionVendorIdPageIndexPageSizeList(int exhibitionVendorId, int pageIndex, int pageSize)
    {
        return DaoFactory.CreateDao<IExhibitionVendorSpecialDao>().GetExhibitionVendorSpecialsByExhibitionVendorIdPageIndexPageSizeList(exhibitionVendorId, pageIndex, pageSize);
    }

    public void DeleteExhibitionVendorSpecialById(int exhibitionVendorSpecialId)
    {
        DaoFactory.CreateDao<IExhibitionVendorSpecialDao>().DeleteById(exhibitionVendorSpecialId);
    }

    public void SaveExhibitionVendorInformation(ExhibitionVendorInformation exhibitionVendorInformation, FixedUrl fixedUrl)
    {
        IExhibitionVendorDao exhibitionVendorDao = DaoFactory.CreateDao<IExhibitionVendorDao>();
        
        // If ExhibitionVendor is null the method returns without saving anything, neither the
        // FixedUrl nor any links.
        if (exhibitionVendorInformation.ExhibitionVendor != null)
        {
            IVendorDao vendorDao = DaoFactory.CreateDao<IVendorDao>();
            SiteService siteService = ServiceFactory.CreateService<SiteService>();
            // The vendor is read before the scope opens and is used only for its name in a newly
            // built path.
            Vendor vendor = vendorDao.GetById(exhibitionVendorInformation.ExhibitionVendor.VendorId);

            using (TransactionScope scope = new TransactionScope())
            {
                // Saved first so its Id can be stamped on the FixedUrl and on every incoming link.
                // The exhibition id in the query string comes from the information object, not
                // from the vendor row; for example, vendor 9 in exhibition 12 with ArticleId 40
                // gives "exvid=9&exid=12&aid=40".
                exhibitionVendorDao.Save(exhibitionVendorInformation.ExhibitionVendor);
                fixedUrl.ContentId = exhibitionVendorInformation.ExhibitionVendor.Id;
                fixedUrl.QueryString = String.Format(CultureInfo.InvariantCulture, 
                    "exvid={0}&exid={1}&aid={2}", exhibitionVendorInformation.ExhibitionVendor.Id,
                    exhibitionVendorInformation.ExhibitionId, exhibitionVendorInformation.ExhibitionVendor.ArticleId);
                // The path pairs the exhibition's id and name with the exhibition vendor's id and
                // the vendor's name, for example "/12-{exhibition}/9-{vendor}/".
                if (fixedUrl.Id == 0)
                {
                    Exhibition exhibition = GetExhibition(exhibitionVendorInformation.ExhibitionId);
                    fixedUrl.Url = string.Format(CultureInfo.InvariantCulture, 
                        "/{0}-{1}/{2}-{3}/", 
                        exhibition.Id.ToString(CultureInfo.InvariantCulture), 
                        StringHelper.FormatUrl(exhibition.Name), 
                        exhibitionVendorInformation.ExhibitionVendor.Id.ToString(CultureInfo.InvariantCulture), 
                        StringHelper.FormatUrl(vendor.Name));
                }

                siteService.SaveFixedUrl(fixedUrl);

                // A null link list leaves the vendor's category links untouched, while an empty
                // list removes every one of them in the second loop.
                if (exhibitionVendorInformation.ExhibitionCategoryToExhibitionVendors != null)
                {
                    // Read once before any link is saved, so the removal loop compares against the
                    // links as they were stored and not against rows inserted here.
                    ExhibitionCategoryToExhibitionVendorCollection existingCategoryVendors = GetExhibitionCategoryToExhibitionVendorCollectionByVendorIdList(exhibitionVendorInformation.ExhibitionVendor.Id);

                    foreach (ExhibitionCategoryToExhibitionVendor ecv in exhibitionVendorInformation.ExhibitionCategoryToExhibitionVendors)
                    {
                        ecv.ExhibitionVendorId = exhibitionVendorInformation.ExhibitionVendor.Id;
                        // A stored link for the same category hands over its Id and SortOrder, so
                        // the save updates that row rather than adding a second link, and the link
                        // keeps its place in the category's ordering.
                        ExhibitionCategoryToExhibitionVendor existingCategoryVendor = existingCategoryVendors.FirstOrDefault(V => V.ExhibitionCategoryId == ecv.ExhibitionCategoryId && V.ExhibitionVendorId == ecv.ExhibitionVendorId);
                        if (existingCategoryVendor != null)
                        {
                            ecv.Id = existingCategoryVendor.Id;
                            ecv.SortOrder = existingCategoryVendor.SortOrder;
                        }
                        // Incoming links with no stored match keep whatever Id they arrived with
                        // and are saved as they are.
                        SaveExhibitionCategoryToExhibitionVendor(ecv);
                    }

                    // Removes stored links whose category is missing from the incoming list; for
                    // example, stored categories 3 and 5 with incoming 5 and 8 leave 5 updated, 8
                    // added and 3 deleted.
                    foreach(ExhibitionCategoryToExhibitionVendor existingCategoryVendor in existingCategoryVendors)
                    {
                        if(exhibitionVendorInformation.ExhibitionCategoryToExhibitionVendors.FirstOrDefault(V => V.ExhibitionCategoryId == existingCategoryVendor.ExhibitionCategoryId && V.ExhibitionVendorId == existingCategoryVendor.ExhibitionVendorId) == null)
                            DeleteExhibitionCategoryToExhibitionVendorById(existingCategoryVendor.Id);
                    }
                }

                // Only reached once the vendor, URL and link changes have all succeeded; any throw
                // before this point rolls all of them back.
                scope.Complete();
            }
        }
    }

    public ExhibitionCategoryCollection GetExhibitionCategoriesByExhibitionIdPageList(int exhibitionId, int startIndex, int endIndex)
    {
        return DaoFactory.CreateDao<IExhibitionCategoryDao>().GetExhibitionCategoriesByExhibitionIdPageList(exhibitionId, startIndex, endIndex);
    }

    public ExhibitionCategoryToExhibitionVendorCollection GetExhibitionCategoryToExhibitionVendorsByExhibitionCategoryId(int exhibitionCategoryId)
    {
        return DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>().GetExhibitionCategoryToExhibitionVendorsByExhibitionCategoryId(exhibitionCategoryId);
    }

    public void DeleteExhibitionCategoryToExhibitionVendor(int exhibitionCategoryVendorId)
    {
        DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>().DeleteById(exhibitionCategoryVendorId);
    }

    public void DeleteExhibitionCategoryToExhibitionVendorsByExhibitionId(int exhibitionId)
    {
        DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>().DeleteExhibitionCategoryToExhibitionVendorsByExhibitionId(exhibitionId);
    }

    public void DeleteExhibitionCategory(int exhibitionCategoryId)
    {
        // The category's links are deleted before the category row, both in one scope.
        using (TransactionScope scope = new TransactionScope())
        {
            IExhibitionCategoryToExhibitionVendorDao exhibitionCategoryVendorDao = DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>();
            foreach (ExhibitionCategoryToExhibitionVendor categoryVendor in exhibitionCategoryVendorDao.GetExhibitionCategoryToExhibitionVendorsByExhibitionCategoryId(exhibitionCategoryId))
            {
                exhibitionCategoryVendorDao.DeleteById(categoryVendor.Id);
            }

            DaoFactory.CreateDao<IExhibitionCategoryDao>().DeleteById(exhibitionCategoryId);
            scope.Complete();
        }
    }

    public void DeleteExhibitionInformation(int exhibitionId)
    {
        IFixedUrlDao fixedUrlDao = DaoFactory.CreateDao<IFixedUrlDao>();
        // The nested deletes below open their own TransactionScope with the default option, which
        // joins this ambient one, so a failure anywhere rolls back the whole removal.
        using (TransactionScope scope = new TransactionScope())
        {
            // Every link under the exhibition goes first, so the per-vendor and per-category
            // deletes that follow find no links left to remove.
            DeleteExhibitionCategoryToExhibitionVendorsByExhibitionId(exhibitionId);
            // Each vendor is removed through DeleteExhibitionVendorById, which also removes its
            // specials and FixedUrl.
            DeleteExhibitionVendorsByExhibitionId(exhibitionId);
            foreach (ExhibitionCategory exhibitionCategory in GetExhibitionCategoriesByExhibitionId(exhibitionId))
            {
                // Category URLs are deleted here through the FixedUrl DAO because
                // DeleteExhibitionCategory removes only the links and the category row.
                fixedUrlDao.DeleteFixedUrlByContentTypeContentId(ContentType.ExhibitionCategory, exhibitionCategory.Id);
                DeleteExhibitionCategory(exhibitionCategory.Id);
            }

            // The exhibition row goes last, after everything that refers to it.
            DeleteExhibition(exhibitionId);
            scope.Complete();
        }
    }

    /// <summary>
    /// Works vendor by vendor instead of in one bulk call so that each vendor's specials, links and
    /// FixedUrl are cleared as well.
    /// </summary>
    private void DeleteExhibitionVendorsByExhibitionId(int exhibitionId)
    {
        foreach (ExhibitionVendor exhibitionVendor in GetExhibitionVendorsByExhibitionId(exhibitionId))
        {
            DeleteExhibitionVendorById(exhibitionVendor.Id);
        }
    }

    private ExhibitionVendorCollection GetExhibitionVendorsByExhibitionId(int exhibitionId)
    {
        return DaoFactory.CreateDao<IExhibitionVendorDao>().GetExhibitionVendorsByExhibitionId(exhibitionId);
    }

    public void DeleteExhibitionVendorSpecialBySiteId(int siteId)
    {
        // Removes every vendor special of the site in one DAO call, with no TransactionScope and
        // no per-row cleanup in this layer.
        DaoFactory.CreateDao<IExhibitionVendorSpecialDao>().DeleteExhibitionVendorSpecialBySiteId(siteId);
    }

    public void DeleteExhibitionVendorBySiteId(int siteId)
    {
        DaoFactory.CreateDao<IExhibitionVendorDao>().DeleteExhibitionVendorBySiteId(siteId);
    }

    public void DeleteExhibitionCategoryToExhibitionVendorBySiteId(int siteId)
    {
        DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>().DeleteExhibitionCategoryToExhibitionVendorBySiteId(siteId);
    }

    public void DeleteExhibitionCategoryBySiteId(int siteId)
    {
        DaoFactory.CreateDao<IExhibitionCategoryDao>().DeleteExhibitionCategoryBySiteId(siteId);
    }

    /// <summary>
    /// startIndex and endIndex go to the DAO unchanged, as in the other paged reads here.
    /// </summary>
    public ExhibitionVendorCollection GetExhibitionVendorsByExhibitionIdPage(
                               int exhibitionId,
                               int startIndex, int endIndex)
    {
        return DaoFactory.CreateDao<IExhibitionVendorDao>().GetExhibitionVendorsByExhibitionIdPage(exhibitionId, startIndex, endIndex);
    }

    public ExhibitionVendor GetExhibitionVendorByArticle(int articleId)
    {
        return DaoFactory.CreateDao<IExhibitionVendorDao>().GetExhibitionVendorByArticle(articleId);
    }

    public ExhibitionVendorSpecialCollection GetExhibitionVendorSpecialsByExhibitionVendorId(int exhibitionVendorId)
    {
        return DaoFactory.CreateDao<IExhibitionVendorSpecialDao>().GetExhibitionVendorSpecialsByExhibitionVendorIdList(exhibitionVendorId);
    }

    public ExhibitionCategoryToExhibitionVendor GetExhibitionCategoryToExhibitionVendorById(int exhibitionCategoryToExhibitionVendorId)
    {
        return DaoFactory.CreateDao<IExhibitionCategoryToExhibitionVendorDao>().GetById(exhibitionCategoryToExhibitionVendorId);
    }

    public ExhibitionCollection GetExhibitionsByArticleId(int articleId)
    {
        return DaoFactory.CreateDao<IExhibitionDao>().GetExhibitionsByArticleId(articleId);
    }

    public ExhibitionVendorCollection GetExhibitionVendorsByVendorIds(string vendorIds)
    {
        // vendorIds is handed to the DAO unchanged; nothing here parses or checks it.
        return DaoFactory.CreateDao<IExhibitionVendorDao>().GetExhibitionVendorsByVendorIds(vendorIds);
    }
}
