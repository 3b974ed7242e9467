/*
 * Declares the campaign operations a provider supplies: creating and updating a campaign from list
 * segments, a header and HTML and text bodies, plus test sends, deletion, segment lookup and
 * sent-status checks. Every method except creation takes a string campaign id.
 */
using System.Collections.Specialized;

namespace MelraDex.BulkEmail.Interfaces
{
    public interface ICampaignManager
    {
        string CreateCampaign(ListSegmentCollection listSegments, string campaignName, EmailHeader mailHeader, string htmlContent, string textContent);
        void DeleteCampaign(string campaignId);
        void SendTestCampaign(string campaignId, StringCollection testEmails);
        string UpdateCampaign(string campaignId, ListSegmentCollection listSegments, string campaignName, EmailHeader mailHeader, string htmlContent, string textContent);
        StringCollection GetSegmentsForCampaign(string campaignId);
        bool IsCampaignSent(string campaignId);
        void UnscheduleAndDeleteCampaign(string campaignId);
    }
}
