/*
 * Declares PageType access over IDao: the page types of a site, optionally narrowed by page
 * category, and a site delete.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface IPageTypeDao: IDao<PageType>
    {
        void DeletePageTypes(int siteId);
   
        PageTypeCollection GetPageTypes(int siteId);
       
        PageTypeCollection GetPageTypes(int siteId, int pageCategoryId);
    }
}
