/*
 * Declares LegacyFixedUrl access over IDao: a lookup by legacy URL text, the legacy URLs of one
 * fixed URL, and deletes by site or by fixed URL.
 */
using System.Web;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface ILegacyFixedUrlDao : IDao<LegacyFixedUrl>
    {
        LegacyFixedUrl GetLegacyFixedUrl(string legacyFixedUrlText);
        LegacyFixedUrlCollection GetLegacyFixedUrlList(int fixedUrlId);
        void DeleteLegacyFixedUrlListBySiteId(int siteId);
        void DeleteLegacyFixedUrls(int fixedUrlId);
    }
}
