/*
 * Declares the operations on leads and on actions. For leads it covers forms, fields, field
 * options, deploy data and schedules. For actions it covers content, URLs and clickthrough link
 * ids. Most members are keyed by a site id, a vendor id, or a ContentType and content id pair.
 * Many come as overloads that add a status filter, a page range or a location. The alias makes
 * every bare Action here the entity type; without it, Action would be ambiguous with System.Action
 * and these signatures would not compile.
 */
using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;
using Action = MelraDex.Core.Data.Entities.Action;

namespace MelraDex.Core.Services
{
	public interface ILeadService
	{
		/// <summary>
		/// Each ...BySiteId delete takes only the site id. The interface fixes no order among them,
		/// so a caller clearing a whole site chooses the sequence.
		/// </summary>
		void DeleteLeadDeployDataListBySiteId(int siteId);
		void DeleteLeadDeployScheduleListBySiteId(int siteId);
		void DeleteLeadFieldListBySiteId(int siteId);
		void DeleteLeadFieldOptionListBySiteId(int siteId);
		void DeleteLeadFieldTypeOption(int leadFieldTypeOptionId);
		void DeleteLeadForm(int leadFormId);
		void DeleteLeadFormListBySiteId(int siteId);
		void DeleteLeadListBySiteId(int siteId);
		/// <summary>
		/// The startIndex and endIndex pair bounds the rows returned, and the leadStatuses array
		/// filters them by status. The interface does not say whether endIndex is inclusive or what
		/// an empty or null status array selects.
		/// </summary>
		LeadDeployInformationCollection GetAllLeadElements(int siteId, int startIndex, int endIndex, LeadStatus[] leadStatuses);
		LeadCollection GetAllLeads(int siteId, int startIndex, int endIndex, LeadStatus[] leadStatuses);
		LeadForm GetApplicationLeadForm(bool isForLoggedInUser);
		Lead GetLead(int leadId);
		int GetLeadCount(int vendorId, LeadStatus leadStatus);
		LeadDeployData GetLeadDeployData(int siteId);
		/// <summary>
		/// The three overloads build deploy information from different inputs: an already loaded
		/// LeadCollection, a vendor with a page range, or a vendor with only a status filter.
		/// </summary>
		LeadDeployInformationCollection GetLeadDeployInformation(LeadCollection leadCollection);
		LeadDeployInformationCollection GetLeadDeployInformation(int vendorId, int startIndex, int endIndex, LeadStatus[] leadStatuses);
		LeadDeployInformationCollection GetLeadDeployInformation(int vendorId, LeadStatus[] leadStatuses);
		LeadDeployScheduleCollection GetLeadDeploySchedules();
		LeadDeployScheduleCollection GetLeadDeploySchedules(int siteId);
		LeadFieldOptionCollection GetLeadFieldOptions(int fieldTypeId);
		LeadFieldCollection GetLeadFields(int leadId);
		LeadFieldTypeCollection GetLeadFieldTypes(ContentType contentType, int contentId);
		/// <summary>
		/// The two GetLeadForm overloads look a form up either by its own id or by lead type, a
		/// content type and id pair, and a logged flag.
		/// </summary>
		LeadForm GetLeadForm(int leadTypeId, ContentType contentType, int contentId, bool logged);
		LeadForm GetLeadForm(int leadFormId);
		LeadFormCollection GetLeadForms(ContentType contentType, int contentId);
		LeadCollection GetLeadListByVendorAndDateRange(int vendorId, DateTime fromDate, DateTime toDate);
		LeadCollection GetLeads(int vendorId, LeadStatus[] leadStatuses);
		LeadCollection GetLeads(int vendorId, int startIndex, int endIndex, LeadStatus[] leadStatuses);
		/// <summary>
		/// The two overloads differ only by the optional status filter; the second takes the site
		/// id alone.
		/// </summary>
		List<int> GetLeadVendorIds(int siteId, LeadStatus[] leadStatuses);
		List<int> GetLeadVendorIds(int siteId);

		/// <summary>
		/// The import target is named by the same lead type, content type, content id and logged
		/// flag that GetLeadForm uses to look a form up.
		/// </summary>
		void ImportLeadFormFromSite(int siteId, int leadTypeId, ContentType contentType, int contentId,
			bool forLogged);

		bool IsLeadSubmitted(int publicUserId, ContentType contentType, int contentId);
		void SaveLead(Lead lead);
		void SaveLeadDeployData(LeadDeployData leadDeployData);
		void SaveLeadField(LeadField leadField);
		void SaveLeadFieldInformation(LeadFieldInformationCollection leadFieldInformationCollection);
		void SaveLeadFieldOption(LeadFieldOption leadFieldOption);
		void SaveLeadFieldType(LeadFieldType leadFieldType);
		void SaveLeadFieldTypeOption(LeadFieldOption leadFieldTypeOption);
		void SaveLeadFieldTypeOptions(LeadFieldOptionCollection leadFieldTypeOptions);
		void SaveLeadForm(LeadForm leadForm);
		void SaveLeadInformation(PublicUserInformation userInformation, LeadInformation leadInformation, bool updateRelatedFields);
		void SaveLeadSchedule(LeadDeploySchedule schedule);
		void SaveLeadSchedules(LeadDeployScheduleCollection schedules, int siteId);
		void SaveLeadTypesForNewSite(int siteId);
		/// <summary>
		/// Several lead ids travel in one string, and every listed lead gets the same status. The
		/// interface leaves the string's format to implementers.
		/// </summary>
		void UpdateLeadList(string leadIds, LeadStatus leadStatus);

		/// <summary>
		/// Because the pairs are a Dictionary keyed by ContentType, one call can carry at most one
		/// content id per content type. The overloads narrow the result by GeoLocation here and by
		/// ActionType below.
		/// </summary>
		ActionInformationCollection
			GetActionInformationCollection(
				Dictionary<ContentType, int> contentTypeIdPairs, GeoLocation location);

		ActionCollection GetActionsForSite(int siteId);

		ActionContent GetActionContent(ContentType contentType,
			int contentId, int actionId);

		ActionUrl GetActionUrl(ContentType contentType, int contentId, int actionId);
		ActionContentInformationCollection GetActionContentInformation(int siteId, ContentType contentType, int contentId);
		void SaveActionContent(ActionContent actionContent);
		ActionContentCollection GetActionContents(ContentType contentType, int contentId);
		void DeleteActionContents(ContentType contentType, int contentId);
		void DeleteActionContent(int actionContentId);
		void SaveActionUrl(ActionUrl actionUrl);

		ActionInformationCollection
			GetActionInformationCollection(
				Dictionary<ContentType, int> contentTypeIdPairs, ActionType actionType);

		ActionContentCollection GetActionContents(ContentType contentType, int contentId, ActionType actionType);
		Action GetAction(int siteId, ActionType actionType, string name);
		Action GetAction(int actionId);
		void DeleteActionsBySiteId(int siteId);
		ActionInformation GetDefaultActionInformation(Dictionary<ContentType, int> contentTypeIdPairs, GeoLocation geoLocation);
		void SaveActionContents(ActionContentCollection actionContents);
		void DeleteActionContentBySiteId(int siteId);
		void DeleteActionUrlsBySiteId(int siteId);
		/// <summary>
		/// GetActionInformation picks one action either by type and name or, in the overload below,
		/// by action id.
		/// </summary>
		ActionInformation GetActionInformation(Dictionary<ContentType, int> contentTypeIdPairs, ActionType actionType, string actionName);
		void SaveLeads(LeadCollection leads);

		ActionInformation
			GetActionInformation(
				Dictionary<ContentType, int> contentTypeIdPairs, int actionId);

		/// <summary>
		/// Both CreateClickthroughLinkId overloads return the id as a string; the later overload
		/// adds a modelId argument.
		/// </summary>
		string CreateClickthroughLinkId(int productId, int actionId, int moduleInstanceId, bool isVendorWebsite,
			bool isProductWebsite);

		ActionUrlCollection GetActionUrls(ContentType contentType, int contentId);

		ActionInformation GetModelDefaultActionInformation(Dictionary<ContentType, int> contentTypeIdPairs);
		ActionUrl GetActionUrl(ContentType contentType, int contentId, int actionId, GeoLocation location);
		string CreateClickthroughLinkId(int productId, int actionId, int moduleInstanceId, bool isVendorWebsite, bool isProductWebsite, int modelId);
		void DeleteActionContentByVendorId(int vendorId);
		int GetActionContentCountByVendorId(int vendorId);
		/// <summary>
		/// These two lookups take contentIds as one string rather than a collection; its format is
		/// left to implementers.
		/// </summary>
		ActionContentCollection GetEnabledActionContent(ContentType contentType, string contentIds);
		ActionUrlCollection GetEnabledActionUrl(ContentType contentType, string contentIds, GeoLocation location);
		/// <summary>
		/// Every filter except the status array and page range is nullable, so a caller may pass
		/// null for any of them; what null selects is up to the implementation.
		/// </summary>
		LeadDeployInformationCollection GetFilteredLeadsWithPageList(int? leadId, int? vendorId, int? actionId, int? contentTypeId, int? contentId, DateTime? fromDate, DateTime? toDate, LeadStatus[] leadStatuses, int startIndex, int endIndex);
		ActionCollection GetUpdatedActions(int limit);
		/// <summary>
		/// As with UpdateLeadList, several ids come in one string and the single contentModified
		/// flag applies to all of them.
		/// </summary>
		void UpdateModifiedStatusOfActions(string actionIds, bool contentModified);
		void DeleteActionUrlById(int actionUrlId);
		/// <summary>
		/// The address is passed twice, as the string ip and as the long numericalIp, so the caller
		/// supplies both forms.
		/// </summary>
		Lead GetProductLead(int SiteId, int productId, int actionId, string ip, long numericalIp, int userId, int vendorId);
		ActionCollection GetQuestionaireTypeActions(int siteId);
	}
}
