/*
 * Adds to IDao for Form a site-wide delete and a lookup by content type and id.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public interface IFormDao: IDao<Form>
    {
        void DeleteForms(int siteId);
        Form RetrieveForm(ContentType contentType, int contentId);
    }
}
