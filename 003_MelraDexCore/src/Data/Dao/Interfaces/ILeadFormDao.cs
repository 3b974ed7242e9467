/*
 * Declares LeadForm access over IDao: the forms of a content item, and one form chosen by lead
 * type, content and a logged flag. It also has an application form chosen by login state, and a
 * site delete.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Interfaces
{
    public partial interface ILeadFormDao: IDao<LeadForm>
    {
        LeadFormCollection GetLeadForms(ContentType contentType, int contentId);
        LeadForm GetLeadForm(int leadTypeId, ContentType contentType, int contentId, bool logged);
        LeadForm GetApplicationLeadForm(bool isForLoggedInUser);
        void DeleteLeadFormListBySiteId(int siteId);
    }
}
