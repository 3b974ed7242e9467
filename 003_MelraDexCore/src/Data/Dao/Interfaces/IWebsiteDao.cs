/*
 * Extends IDao<Website> with reads by contact id, optionally narrowed by a GeoLocation, and a
 * parameterless delete.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IWebsiteDao : IDao<Website>
    {  
        WebsiteCollection GetWebsiteCollection(int contactId);

        void DeleteWebsites();
         
        Website GetWebsite(int contactId, GeoLocation location);
    }
}
