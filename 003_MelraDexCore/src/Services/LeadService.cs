/*
 * Gathers the program's lead and action logic into one service over data-access objects. Each
 * method asks DaoFactory for the DAO it needs. Composite results pull users, products, vendors and
 * locations from other services made by ServiceFactory. Leads are saved together with the
 * submitting user, their field values and their chosen options inside TransactionScope blocks, so
 * each group of writes commits as a whole when the DAOs enlist in the ambient transaction. Actions
 * attached to content are found by walking a dictionary of content types to ids and stopping at
 * the first entry that has action settings. The location-aware overloads then drop actions whose
 * country bit flags miss the visitor's. The class declares no fields besides one constant action
 * name.
 */
namespace MelraDex.Core.Services {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Transactions;
    using MelraDex.Core.Data.CompositeEntities;
    using MelraDex.Core.Data.Dao.Interfaces;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Data.Collections;
    using MelraDex.Core.Templating;

    /// <summary>
    /// Most members forward straight to one DAO call. The real logic sits in four places: lead
    /// saving, action lookup across content levels, the country-flag filter, and click-through link
    /// id building.
    /// </summary>
    public class LeadService : ServiceBase, ILeadService {

        /// <summary>
        /// Name of the action treated as the featured product click-through. The featured-action
        /// methods compare Action.Name against it exactly, so an action stored under any other
        /// spelling is never picked as featured.
        /// </summary>
        private const string FeaturedProductClickThrough = "FeaturedProductClickThrough";

        #region Public Constants
        /// <summary>
        /// Read like a constant but computed on every access from the local clock: one year after
        /// the current moment. Two reads a second apart therefore differ, and the expiry moves
        /// forward each time it is used.
        /// </summary>
        public DateTime ArticleBehindProductLeadCookieExpirationTime {
            get {
                return DateTime.Now.AddYears(1);
            }
        }

        #endregion

        #region Public Getters for single entities

        /// <summary>
        /// Get Lead by Id
        /// </summary>
        /// <param name="leadId">Lead id</param>
        /// <returns>Lead entity</returns>
        public Lead GetLead(int leadId) {
            return DaoFactory.CreateDao<ILeadDao>()
                .GetById(leadId);
        }
        #endregion

        #region Public Setters for All Entities

        /// <summary>
        /// Save lead field option
        /// </summary>
        /// <param name="leadFieldOption"></param>
        public void SaveLeadFieldOption(LeadFieldOption leadFieldOption) {
            DaoFactory.CreateDao<ILeadFieldOptionDao>()
                .Save(leadFieldOption);
        }

        /// <summary>
        /// Save Lead to database
        /// </summary>
        /// <param name="lead">Lead to save</param>
        public void SaveLead(Lead lead) {
            DaoFactory.CreateDao<ILeadDao>()
                .Save(lead);
        }

        /// <summary>
        /// Save lead fields
        /// </summary>
        /// <param name="leadField"></param>
        public void SaveLeadField(LeadField leadField) {
            DaoFactory.CreateDao<ILeadFieldDao>()
                .Save(leadField);
        }

        /// <summary>
        /// Get lead field options
        /// </summary>
        /// <param name="fieldTypeId"></param>
        /// <returns></returns>
        public LeadFieldOptionCollection GetLeadFieldOptions(int fieldTypeId) {
            return DaoFactory.CreateDao<ILeadFieldOptionDao>().GetLeadFieldOptions(fieldTypeId);
        }

        /// <summary>
        /// Save lead field type actions
        /// </summary>
        /// <param name="leadFieldType">Lead Field type entity</param>
        public void SaveLeadFieldType(LeadFieldType leadFieldType) {
            DaoFactory.CreateDao<ILeadFieldTypeDao>()
                .Save(leadFieldType);
        }

        /// <summary>
        /// Save all lead field options
        /// </summary>
        /// <param name="leadFieldTypeOptions">Lead Field type options entity list</param>
        public void SaveLeadFieldTypeOptions(LeadFieldOptionCollection leadFieldTypeOptions) {
            // All options are saved in one transaction. If any save throws, Complete is never
            // reached, and disposing the scope rolls back the options already written, provided
            // the DAO connections enlist in the ambient transaction.
            using (TransactionScope scope = new TransactionScope()) {
                foreach (LeadFieldOption leadFieldTypeOption in leadFieldTypeOptions) {
                    SaveLeadFieldTypeOption(leadFieldTypeOption);
                }

                // Complete has to be the last step inside the using block. Without it, disposal
                // treats the scope as failed and undoes every save above.
                scope.Complete();
            }
        }

        /// <summary>
        /// Delete lead field type options
        /// </summary>
        /// <param name="leadFieldTypeOptionId">Lead Field type option entity id</param>
        public void DeleteLeadFieldTypeOption(Int32 leadFieldTypeOptionId) {
            DaoFactory.CreateDao<ILeadFieldOptionDao>()
                .DeleteById(leadFieldTypeOptionId);
        }

        /// <summary>
        /// Save lead field type options
        /// </summary>
        /// <param name="leadFieldTypeOption">Lead Field type options entity</param>
        public void SaveLeadFieldTypeOption(LeadFieldOption leadFieldTypeOption) {
            DaoFactory.CreateDao<ILeadFieldOptionDao>()
                .Save(leadFieldTypeOption);
        }

        /// <summary>
        /// Get Lead Field Types collection using contenttype and contentId
        /// </summary>
        /// <param name="contentType">Content type</param>
        /// <param name="contentId">Content Id</param>
        /// <returns>Collection of LeadFieldTypeCollection</returns>
        public LeadFieldTypeCollection GetLeadFieldTypes(
            ContentType contentType, int contentId) {
            return DaoFactory.CreateDao<ILeadFieldTypeDao>().GetLeadFieldTypeList(contentType, contentId);
        }

        /// <summary>
        /// Get Lead fields using LeadId
        /// </summary>
        /// <param name="leadId">Lead Id</param>
        /// <returns>Collection of LeadFieldCollection</returns>
        public LeadFieldCollection GetLeadFields(int leadId) {
            return DaoFactory.CreateDao<ILeadFieldDao>().GetLeadFieldCollection(leadId);
        }

        /// <summary>
        /// Get Lead Schedules using site Id
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <returns>Lead Deploy Schedule Collection</returns>
        public LeadDeployScheduleCollection GetLeadDeploySchedules(int siteId) {
            return DaoFactory.CreateDao<ILeadDeployScheduleDao>()
                .GetLeadSchedules(siteId);
        }

        /// <summary>
        /// Get all Lead Schedules
        /// </summary>
        /// <returns>Lead Deploy Schedule Collection</returns>
        public LeadDeployScheduleCollection GetLeadDeploySchedules() {
            return DaoFactory.CreateDao<ILeadDeployScheduleDao>()
                .GetLeadSchedules();
        }

        /// <summary>
        /// Save list of Lead Schedules
        /// </summary>
        /// <param name="schedules">Lead Schedules collection</param>
        /// <param name="siteId">Site Id</param>
        public void SaveLeadSchedules(LeadDeployScheduleCollection schedules, int siteId) {
            // Replaces the site's schedules wholesale: the existing ones are deleted and then each
            // given schedule is saved, all in one transaction. A failed save therefore cannot
            // leave the site with its old schedules gone and only some new ones stored.
            using (TransactionScope scope = new TransactionScope()) {

                // Deletion goes before the saves. In the other order, the site-wide delete would
                // also remove the schedules just saved for this site.
                DeleteLeadDeployScheduleListBySiteId(siteId);
                foreach (LeadDeploySchedule schedule in schedules) {
                    SaveLeadSchedule(schedule);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Save Lead Schedule
        /// </summary>
        /// <param name="schedule">Lead Schedule</param>
        public void SaveLeadSchedule(LeadDeploySchedule schedule) {
            DaoFactory.CreateDao<ILeadDeployScheduleDao>()
                .Save(schedule);
        }

        /// <summary>
        /// Get Lead vendors for specific site
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <returns>Lead Vendor Id list</returns>
        public List<int> GetLeadVendorIds(int siteId) {
            return DaoFactory.CreateDao<ILeadDao>()
                .GetLeadVendorIds(siteId);
        }

        /// <summary>
        /// Like the single-argument overload, but the DAO narrows the vendor ids to those with
        /// leads in the given statuses.
        /// </summary>
        public List<int> GetLeadVendorIds(int siteId, LeadStatus[] leadStatuses) {
            return DaoFactory.CreateDao<ILeadDao>()
                .GetLeadVendorIds(siteId, leadStatuses);
        }

        /// <summary>
        /// Get Leads for specific vendor site
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <returns>Lead collection</returns>
        public LeadCollection GetLeads(int vendorId, int startIndex, int endIndex, LeadStatus[] leadStatuses) {
            // startIndex and endIndex pass to the DAO unchanged, so whether they are zero- or
            // one-based and inclusive is decided there.
            return DaoFactory.CreateDao<ILeadDao>()
                .GetLeads(vendorId, startIndex, endIndex, leadStatuses);
        }

        /// <summary>
        /// Paged vendor leads, further narrowed to a single action through a separate DAO method.
        /// </summary>
        public LeadCollection GetLeads(int vendorId, int actionId, int startIndex, int endIndex, LeadStatus[] leadStatuses) {
            return DaoFactory.CreateDao<ILeadDao>()
                .GetLeadsByVendorIdActionId(vendorId, actionId, startIndex, endIndex, leadStatuses);
        }
        
        public LeadCollection GetLeads(int vendorId, LeadStatus[] leadStatuses) {
            return DaoFactory.CreateDao<ILeadDao>()
                .GetLeads(vendorId, leadStatuses);
        }


        /// <summary>
        /// Site-wide variant with no vendor filter, paged the same way as the vendor overloads.
        /// </summary>
        public LeadCollection GetAllLeads(int siteId, int startIndex, int endIndex, LeadStatus[] leadStatuses) {
            return DaoFactory.CreateDao<ILeadDao>()
                .GetAllLeads(siteId, startIndex, endIndex, leadStatuses);
        }

        /// <summary>
        /// Get Leads for specific vendor site
        /// </summary>
        /// <param name="leadCollection">Lead collection</param>
        /// <returns>Lead deploy information entity</returns>
        public LeadDeployInformationCollection GetLeadDeployInformation(LeadCollection leadCollection) {
            // Wraps each lead with the data a deploy view needs. Lookups run once per lead with no
            // caching, so a page of N leads costs up to four service calls per lead. User and
            // profile are looked up only when UserId has a value, the product only for product
            // leads, and the vendor always.
            LeadDeployInformationCollection leadDeployInformationCollection =
                new LeadDeployInformationCollection();
            ProductService productService =
                ServiceFactory.CreateService<ProductService>();
            UserService userService =
                ServiceFactory.CreateService<UserService>();
            foreach (var lead in leadCollection) {
                LeadDeployInformation leadDeployInformation =
                    new LeadDeployInformation();
                leadDeployInformation.Lead = lead;
                // Leads without a UserId leave User and Profile unset.
                if (lead.UserId.HasValue) {
                    leadDeployInformation.User =
                        userService.GetPublicUser(lead.UserId.Value);
                    leadDeployInformation.Profile =
                        userService.GetUserProfile(lead.UserId.Value);
                }
                // Only product leads have ContentId pointing at a product. For other content
                // types, Product stays unset rather than being looked up with an unrelated id.
                if (lead.ContentType == ContentType.Product) {
                    leadDeployInformation.Product =
                        productService.GetProduct(lead.ContentId);
                }
                leadDeployInformation.Vendor =
                   productService.GetVendor(lead.VendorId);
                leadDeployInformationCollection.Add(leadDeployInformation);
            }

            // Copies the DAO's TotalCount so callers paging through the leads still see the full
            // match count, not just the size of this page.
            leadDeployInformationCollection.TotalCount =
                leadCollection.TotalCount;
            return leadDeployInformationCollection;
        }

        /// <summary>
        /// Paged site-wide leads, each expanded through GetLeadDeployInformation.
        /// </summary>
        public LeadDeployInformationCollection GetAllLeadElements(int siteId, int startIndex, int endIndex, LeadStatus[] leadStatuses) {
            LeadCollection leadColelction = GetAllLeads(siteId, startIndex, endIndex, leadStatuses);

            return GetLeadDeployInformation(leadColelction);
        }

        /// <summary>
        /// Get Leads for specific vendor site
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="leadStatuses">Lead statuses</param>
        /// <returns>Lead deploy information entity</returns>
        public LeadDeployInformationCollection GetLeadDeployInformation(int vendorId, int startIndex, int endIndex, LeadStatus[] leadStatuses) {
            // Paged leads of one vendor, expanded the same way; the indexes go straight to
            // GetLeads.
            LeadCollection leadCollection = GetLeads(vendorId, startIndex, endIndex, leadStatuses);

            return GetLeadDeployInformation(leadCollection);
        }

        public LeadDeployInformationCollection GetLeadDeployInformation(int vendorId, int actionId, int startIndex, int endIndex, LeadStatus[] leadStatuses) {
            // Vendor leads limited to one action, then expanded like the other overloads.
            LeadCollection leadCollection = GetLeads(vendorId, actionId, startIndex, endIndex, leadStatuses);

            return GetLeadDeployInformation(leadCollection);
        }

        /// <summary>
        /// Get Filtered Leads With Page List
        /// </summary>
        /// <param name="leadId">Lead Id</param>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="actionId">Action Id</param>
        /// <param name="contentTypeId">Content Type</param>
        /// <param name="contentId">Content Id</param>
        /// <param name="fromDate">From Date</param>
        /// <param name="toDate">To Date</param>
        /// <param name="leadStatuses">Lead Statuses</param>
        /// <param name="startIndex">Start Index</param>
        /// <param name="endIndex">End Index</param>
        /// <returns>Lead Deploy Information Collection</returns>
        public LeadDeployInformationCollection 
            GetFilteredLeadsWithPageList(
                int? leadId,
                int? vendorId,
                int? actionId,
                int? contentTypeId,
                int? contentId,
                DateTime? fromDate,
                DateTime? toDate,
                LeadStatus[] leadStatuses, int startIndex, int endIndex) {
            // Every filter is nullable and is passed through unchanged. How a null filter is
            // treated, and how the page bounds apply, is up to the DAO.
            LeadCollection leadCollection =
                DaoFactory.CreateDao<ILeadDao>()
                    .GetFilteredLeadsWithPageList(leadId, vendorId, actionId, contentTypeId,
                        contentId, fromDate, toDate, leadStatuses, startIndex, endIndex);
            return GetLeadDeployInformation(leadCollection);
        }

        /// <summary>
        /// Get Leads for specific vendor site
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="leadStatuses">Lead statuses</param>
        /// <returns>Lead deploy information entity</returns>
        public LeadDeployInformationCollection GetLeadDeployInformation(int vendorId
            , LeadStatus[] leadStatuses) {
            // This overload is not paged. All of the vendor's leads in the given statuses are
            // loaded and expanded, so its cost grows with the vendor's total lead count.
            LeadCollection leadCollection = GetLeads(vendorId, leadStatuses);

            return GetLeadDeployInformation(leadCollection);
        }

        /// <summary>
        /// Update Lead Status with Lead ID List
        /// </summary>
        /// <param name="leadIds">Lead Id string with delimination</param>
        /// <param name="leadStatus">Lead Status</param>
        public void UpdateLeadList(string leadIds, LeadStatus leadStatus) {
            // leadIds is a single delimited string handed to the DAO as it stands. The delimiter
            // it must use is set by the DAO, not here.
            DaoFactory.CreateDao<ILeadDao>()
                .UpdateLeadList(leadIds, leadStatus);
        }

        /// <summary>
        /// Get Lead List by Vendor and Date Range
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="fromDate">From date</param>
        /// <param name="toDate">To date</param>
        /// <returns>Leads collection</returns>
        public LeadCollection GetLeadListByVendorAndDateRange(int vendorId, DateTime fromDate, DateTime toDate) {
            return DaoFactory.CreateDao<ILeadDao>()
                .GetLeadListByVendorAndDateRange(vendorId, fromDate, toDate);
        }

        /// <summary>
        /// Get Lead Deploy Data
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <returns>Lead Deploy Data entity</returns>
        public LeadDeployData GetLeadDeployData(int siteId) {
            return DaoFactory.CreateDao<ILeadDeployDataDao>()
                .GetLeadDeployData(siteId);
        }

        /// <summary>
        /// Save Lead Deploy Data
        /// </summary>
        /// <param name="leadDeployData">Lead Deploy Data entity</param>
        public void SaveLeadDeployData(LeadDeployData leadDeployData) {
            DaoFactory.CreateDao<ILeadDeployDataDao>()
                .Save(leadDeployData);
        }

        /// <summary>
        /// Save Lead Form
        /// </summary>
        /// <param name="leadForm">Lead Form Entity</param>
        public void SaveLeadForm(LeadForm leadForm) {
            DaoFactory.CreateDao<ILeadFormDao>()
                .Save(leadForm);
        }

        /// <summary>
        /// Get Lead Form using Id
        /// </summary>
        /// <param name="leadFormId">Lead Form Id</param>
        /// <returns></returns>
        public LeadForm GetLeadForm(int leadFormId) {
            return DaoFactory.CreateDao<ILeadFormDao>()
                .GetById(leadFormId);
        }

        /// <summary>
        /// Delete Lead Form using Id
        /// </summary>
        /// <param name="leadFormId">Lead Form Id</param>
        public void DeleteLeadForm(int leadFormId) {
            DaoFactory.CreateDao<ILeadFormDao>()
                .DeleteById(leadFormId);
        }

        /// <summary>
        /// Get lead forms from database
        /// </summary>
        /// <param name="contentType">Content type</param>
        /// <param name="contentId">Content Id</param>
        /// <returns>Set of Lead forms</returns>
        public LeadFormCollection GetLeadForms(
            ContentType contentType, int contentId) {
            return DaoFactory.CreateDao<ILeadFormDao>()
                .GetLeadForms(contentType, contentId);
        }

        /// <summary>
        /// Get individual lead form
        /// </summary>
        /// <param name="leadTypeId">Lead type</param>
        /// <param name="contentType">Content Type</param>
        /// <param name="contentId">Content Id</param>
        /// <param name="logged">Condition true or false</param>
        /// <returns>Lead form object</returns>
        public LeadForm GetLeadForm(int leadTypeId, ContentType contentType,
            int contentId, bool logged) {
            return DaoFactory.CreateDao<ILeadFormDao>().GetLeadForm(
                leadTypeId, contentType, contentId, logged);
        }

        /// <summary>
        /// Save Lead Types
        /// </summary>
        /// <param name="siteId">Site Id</param>
        public void SaveLeadTypesForNewSite(int siteId) {
            // Creates the four lead-type actions a new site starts with by reusing one Action
            // object. Between saves only Id, Name and Title change, so SiteId, ActionType.Lead and
            // Enabled carry over to all four.
            Data.Entities.Action action = new Data.Entities.Action();
            action.SiteId = siteId;
            // PrimaryLeadForm is also the name GetActionInformation refuses when choosing a lead
            // action, so renaming it here changes that selection.
            action.Name = "PrimaryLeadForm";
            action.ActionType = ActionType.Lead;
            action.Title = "Primary Lead Form";
            action.Enabled = true;
            SaveAction(action);

            // Clearing Id before each later save stops SaveAction from reusing the Id left in the
            // object by the previous save. That way each name gets its own row.
            action.Id = 0;
            action.Name = "SecondaryLeadForm";
            action.Title = "OtherVendor Lead Form";
            SaveAction(action);

            action.Id = 0;
            action.Name = "CategoryLeadForm";
            action.Title = "Category Lead Form";
            SaveAction(action);

            action.Id = 0;
            action.Name = "RequestService";
            action.Title = "Request Service";
            SaveAction(action);
        }

        /// <summary>
        /// Import lead form to site
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <param name="leadTypeId">Lead type</param>
        /// <param name="contentType">Content Type</param>
        /// <param name="contentId">Content Id</param>
        /// <param name="forLogged">Condition true or false</param>
        public void ImportLeadFormFromSite(int siteId, int leadTypeId, ContentType contentType,
            int contentId, bool forLogged) {
            // Copies the site-level lead form for this lead type and login state onto another
            // content item. If the site has no such form, nothing is written, but the scope still
            // completes and the call returns normally.
            using (TransactionScope scope = new TransactionScope()) {
                LeadForm leadForm = GetLeadForm(leadTypeId, ContentType.Site, siteId, forLogged);
                if (leadForm != null) {
                    // Setting Id to 0, together with the target's content type and id, turns the
                    // loaded site form into a fresh record and leaves the site's own form in
                    // place. Enabled is forced on whatever the source form had.
                    leadForm.Id = 0;
                    leadForm.ContentTypeId = (int)contentType;
                    leadForm.ContentId = contentId;
                    leadForm.Enabled = true;
                    SaveLeadForm(leadForm);
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Get Lead Form for the Application
        /// </summary>
        /// <param name="isForLoggedInUser">Condition true or false</param>
        /// <returns></returns>
        public LeadForm GetApplicationLeadForm(bool isForLoggedInUser) {
            return DaoFactory.CreateDao<ILeadFormDao>().GetApplicationLeadForm(isForLoggedInUser);
        }

        /// <summary>
        /// Get Lead count
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="leadStatus">Lead Status</param>
        /// <returns>Count of Lead</returns>
        public int GetLeadCount(int vendorId, LeadStatus leadStatus) {
            return DaoFactory.CreateDao<ILeadDao>()
                .GetLeadCount(vendorId, leadStatus);
        }

        public void DeleteLeadListBySiteId(int siteId) {
            DaoFactory.CreateDao<ILeadDao>()
                .DeleteLeadListBySiteId(siteId);
        }

        /// <summary>
        /// Deletes the leads (lead form responses) of the site: the chosen field options and the
        /// field values of each lead go before the leads.
        /// </summary>
        public void DeleteLeadsForSite(int siteId) {
            // Options and fields go before the leads. Options point at a lead field through
            // LeadFieldId, and fields point at a lead through LeadId, so removing the children
            // first keeps references to already deleted parents from lingering between the steps.
            DeleteLeadFieldOptionListBySiteId(siteId);
            DeleteLeadFieldListBySiteId(siteId);
            DeleteLeadListBySiteId(siteId);
        }

        public void DeleteLeadFieldListBySiteId(int siteId) {
            DaoFactory.CreateDao<ILeadFieldDao>()
                .DeleteLeadFieldListBySiteId(siteId);
        }

        public void DeleteLeadFieldOptionListBySiteId(int siteId) {
            DaoFactory.CreateDao<ILeadFieldOptionDao>()
                .DeleteLeadFieldOptionListBySiteId(siteId);
        }

        public void DeleteLeadFormListBySiteId(int siteId) {
            DaoFactory.CreateDao<ILeadFormDao>()
                .DeleteLeadFormListBySiteId(siteId);
        }

        public void DeleteLeadDeployDataListBySiteId(int siteId) {
            DaoFactory.CreateDao<ILeadDeployDataDao>()
                .DeleteLeadDeployDataListBySiteId(siteId);
        }

        /// <summary>
        /// Also the first step of SaveLeadSchedules, which deletes before it saves.
        /// </summary>
        public void DeleteLeadDeployScheduleListBySiteId(int siteId) {
            DaoFactory.CreateDao<ILeadDeployScheduleDao>()
                .DeleteLeadDeployScheduleListBySiteId(siteId);
        }

        /// <summary>
        /// Stores each field as a new row, then its options under it. A null collection does
        /// nothing. A null LeadField or LeadOptions inside it makes the loop throw
        /// NullReferenceException.
        /// </summary>
        public void SaveLeadFieldInformation(LeadFieldInformationCollection leadFieldInformationCollection) {
            if (leadFieldInformationCollection != null) {
                foreach (LeadFieldInformation leadFieldInformation in leadFieldInformationCollection) {

                    // Id is forced to 0, so the field is always added, even if the caller passes
                    // one that was loaded or saved before. SaveLeadInformation relies on this,
                    // since it saves the same field objects once for each lead.
                    leadFieldInformation.LeadField.Id = 0;
                    SaveLeadField(leadFieldInformation.LeadField);

                    foreach (LeadFieldOption leadOption in leadFieldInformation.LeadOptions) {
                        leadOption.Id = 0;
                        // LeadFieldId is read after SaveLeadField, so each option links to the Id
                        // the save just gave the field. Moving this above the save would link
                        // every option to 0.
                        leadOption.LeadFieldId = leadFieldInformation.LeadField.Id;
                        SaveLeadFieldOption(leadOption);
                    }
                }
            }
        }

        //This method now handles two condition for incase of Logged and Unlogged user
        public void SaveLeadInformation(
            PublicUserInformation userInformation, LeadInformation leadInformation, bool updateRelatedFields) {
            // Saves a lead submission and its public user in one transaction. The user is saved
            // first because its Id is copied into the login, the profile, every user field and
            // every lead that follow. Login, profile and fields are each optional and skipped when
            // null. leadInformation.Leads must not be null.
            UserService userService = ServiceFactory.CreateService<UserService>();
            using (TransactionScope scope = new TransactionScope()) {
                userService.SavePublicUser(userInformation.User);
                //If user registeration needs to be done ie when id is 0, 
                //the hash password and save

                if (userInformation.Login != null && userInformation.Login.Id == 0) {
                    // Only a login with Id 0 has its password hashed and saved. A login that
                    // already has an Id is not touched, so its stored password is not hashed
                    // again.
                    userInformation.Login.Password = userService.HashPassword(userInformation.Login.Password);

                    userInformation.Login.PublicUserId = userInformation.User.Id;
                    userService.SavePublicUserLogin(userInformation.Login);
                }

                if (userInformation.Profile != null) {
                    userInformation.Profile.PublicUserId = userInformation.User.Id;
                    userService.SavePublicUserProfile(userInformation.Profile);
                }

                if (userInformation.Fields != null) {

                    // Each user field is tied to the user's Id before the save, which matters when
                    // the user row was only just inserted above.
                    foreach (PublicUserFieldInformation userFieldInformationCollection in userInformation.Fields) {
                        userFieldInformationCollection.UserField.PublicUserId = userInformation.User.Id;
                    }

                    // Both branches make the same call and differ only in the flag passed on; what
                    // true changes is decided inside UserService.
                    if (updateRelatedFields) {
                        userService.SavePublicUserFieldInformation(userInformation.Fields, true);
                    }
                    else {
                        userService.SavePublicUserFieldInformation(userInformation.Fields, false);
                    }
                }

                // The first lead's Id becomes the GroupId of the whole batch. Example with three
                // leads: the first is saved with GroupId 0, gets Id 41, and is saved again with
                // GroupId 41. The second and third are then saved once each with GroupId 41.
                // iterationCount only ever reaches 1 and just marks the first lead.
                int iterationCount = 0;
                int groupIdToUpdate = 0;

                foreach (var lead in leadInformation.Leads) {
                    lead.UserId = userInformation.User.Id;
                    lead.GroupId = groupIdToUpdate;
                    SaveLead(lead);

                    if (iterationCount == 0) {
                        groupIdToUpdate = lead.Id;
                        lead.GroupId = groupIdToUpdate;
                        SaveLead(lead);
                        iterationCount++;
                    }
                    // The same field objects are pointed at each lead in turn and saved again.
                    // Because SaveLeadFieldInformation resets every Id to 0, each lead gets its
                    // own copy of the fields and options rather than sharing one set.
                    if (leadInformation.Fields != null) {
                        foreach (LeadFieldInformation leadFieldInformation in leadInformation.Fields) {

                            leadFieldInformation.LeadField.LeadId = lead.Id;
                        }

                        SaveLeadFieldInformation(leadInformation.Fields);
                    }
                }
                scope.Complete();
            }
        }

        #endregion

        #region Bridge Methods
        /// <summary>
        /// True when the DAO finds at least one lead for this content item and the given public
        /// user id. This DAO overload takes a user id, unlike the vendor-based GetLeads overloads
        /// of this service.
        /// </summary>
        public bool IsLeadSubmitted(int publicUserId,
            ContentType contentType, int contentId) {
            if (DaoFactory.CreateDao<ILeadDao>().GetLeads(publicUserId, contentType, contentId).Count > 0) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Collects the actions set up at the first content level that has any. contentTypeIdPairs
        /// maps content types to ids. The Product entry is required, since indexing a missing key
        /// throws KeyNotFoundException. Pairs are checked in the dictionary's enumeration order,
        /// and once one level has action contents the rest are skipped, even if they would add
        /// more.
        /// </summary>
        public ActionInformationCollection GetActionInformationCollection(
            Dictionary<ContentType, int> contentTypeIdPairs, GeoLocation location) {
            IActionDao actionDao =
                DaoFactory.CreateDao<IActionDao>();
            ActionInformationCollection actionInformationCollection =
                new ActionInformationCollection();

            ActionContentCollection actionContents = null;

            int productId = contentTypeIdPairs[ContentType.Product];

            foreach (KeyValuePair<ContentType, int> contentTypeIdPair in contentTypeIdPairs) {
                actionContents =
                    GetActionContents(contentTypeIdPair.Key, contentTypeIdPair.Value);

                if (actionContents.Count > 0) {
                    foreach (ActionContent actionContent in actionContents) {

                        ActionInformation actionInformation = new ActionInformation();
                        actionInformation.Action =
                            actionDao.GetById(actionContent.ActionId);
                        actionInformation.ActionContent = actionContent;
                        // The URL is always looked up against the product and the visitor's
                        // location, whichever level supplied the action contents. A setting taken
                        // from another level still yields the product's own URL for that action.
                        actionInformation.ActionUrl =
                            GetActionUrl(ContentType.Product,productId, actionContent.ActionId, location);

                        actionInformationCollection.Add(actionInformation);
                    }
                    // Stops at the first level that returns rows; a level with none falls through
                    // to the next pair.
                    break;
                }
            }

            return actionInformationCollection;
        }

        /// <summary>
        /// Location-filtered actions minus the featured click-through, matched by name. The
        /// collection is built when this is called; only the name filter runs lazily when the
        /// result is enumerated.
        /// </summary>
        public IEnumerable<ActionInformation> GetActionInformationCollectionExceptFeaturedProductAction(
            Dictionary<ContentType, int> contentTypeIdPairs, GeoLocation location,int productId) {

            return GetActionInformationCollection(contentTypeIdPairs, location, productId)
                .Where(a=>a.Action.Name!=FeaturedProductClickThrough);
        }

        /// <summary>
        /// Returns the featured click-through entry from the location-filtered list, or null when
        /// the list has none.
        /// </summary>
        public ActionInformation GetFeaturedActionInformation(
            Dictionary<ContentType, int> contentTypeIdPairs, GeoLocation location,int productId) {

            return GetActionInformationCollection(contentTypeIdPairs, location, productId)
                .FirstOrDefault(a => a.Action.Name == FeaturedProductClickThrough);
        }

        /// <summary>
        /// Get the action list which we need to show on lead form
        /// /// meaning if featured lead action is available then we need to show only featured lead 
        /// action ahead others ordering by actionType. 
        /// </summary>
        /// <param name="contentTypeIdPairs"></param>
        /// <param name="location"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public IEnumerable<ActionInformation> GetActionInformationCollectionForFeaturedProductAction(
            Dictionary<ContentType, int> contentTypeIdPairs, GeoLocation location,int productId) {

            // If the featured action has a URL, the result is the featured entry followed by every
            // entry whose action is not of type ClickThrough, so other click-through links are
            // left out. Otherwise the filtered list is returned whole, in its original order.
            ActionInformationCollection actionInformationCollection=
                new ActionInformationCollection();

            // Built once here, then both the featured search and the type filter below run over
            // the same location-filtered list.
            var APIFromCollection =
                GetActionInformationCollection(contentTypeIdPairs, location, productId);
            var featuredProductActionInformation =
                APIFromCollection.FirstOrDefault(a => a.Action.Name == FeaturedProductClickThrough);

            //if ActionInformation for featured product is found and if there are some actiion urls
            //associated with its ActionContent then we need to pass it to the information collection
            //on the first index
            if (featuredProductActionInformation!=null && featuredProductActionInformation.ActionUrl!=null) {
                actionInformationCollection.Add(featuredProductActionInformation);
                actionInformationCollection.AddRange(APIFromCollection.Where(a=>a.Action.ActionType!=ActionType.ClickThrough));
            }
            else {
                actionInformationCollection.AddRange(APIFromCollection);
            }
            return actionInformationCollection;
        }

        public ActionCollection GetActionsForSite(int siteId) {
            return DaoFactory.CreateDao<IActionDao>().GetActionsBySiteId(siteId);
        }

        public ActionContent GetActionContent(ContentType contentType, int contentId,
            int actionId) {
            return DaoFactory.CreateDao<IActionContentDao>()
                .GetActionContent(contentType, contentId, actionId);
        }

        /// <summary>
        /// No location is given in this overload; the GeoLocation overload below passes the
        /// visitor's location on to the DAO.
        /// </summary>
        public ActionUrl GetActionUrl(ContentType contentType, int contentId, int actionId) {
            return DaoFactory.CreateDao<IActionUrlDao>()
                .GetActionUrl(contentType, contentId, actionId);
        }

        public ActionUrl GetActionUrl(ContentType contentType,
            int contentId, int actionId, GeoLocation location) {
            return DaoFactory.CreateDao<IActionUrlDao>()
                .GetActionUrl(contentType, contentId, actionId, location);
        }

        public ActionUrlCollection GetActionUrls(ContentType contentType, int contentId) {
            return DaoFactory.CreateDao<IActionUrlDao>()
                .GetActionUrls(contentType, contentId);
        }

        /// <summary>
        /// Returns one entry for each action of the site, paired with whatever GetActionContent
        /// returns for this content and action. Actions the content has no setting for still get an
        /// entry.
        /// </summary>
        public ActionContentInformationCollection GetActionContentInformation(int siteId,
            ContentType contentType, int contentId) {
            ActionContentInformationCollection actionContentInformationCollection =
                new ActionContentInformationCollection();

            IActionDao actionDao =
                DaoFactory.CreateDao<IActionDao>();
            ActionCollection actionCollection =
                actionDao.GetActionsBySiteId(siteId);

            foreach (Data.Entities.Action action in actionCollection) {
                ActionContentInformation actionContentInformation =
                    new ActionContentInformation();
                actionContentInformation.Action = action;
                actionContentInformation.ActionContent =
                    GetActionContent(contentType, contentId, action.Id);

                actionContentInformationCollection.Add(
                    actionContentInformation);
            }

            return actionContentInformationCollection;
        }

        /// <summary>
        /// Builds click-through URL data for editing. For each ClickThrough action of the site, it
        /// lists every URL stored for this content and action, each with the locations saved
        /// against it under ContentType.ActionUrl and the URL's Id. Queries run once per action and
        /// once per URL, so cost grows with both counts.
        /// </summary>
        public ContentActionUrlInformationCollection GetContentActionUrlInformationList(int siteId,
            ContentType contentType, int contentId) {
            ContentActionUrlInformationCollection contentActionUrlInformationCollection =
                new ContentActionUrlInformationCollection();

            ActionCollection actionCollection =
                DaoFactory.CreateDao<IActionDao>().
                    GetActionsBySiteIdActionType(siteId, ActionType.ClickThrough);

            IActionUrlDao actionUrlDao = DaoFactory.CreateDao<IActionUrlDao>();
            LocationService locationService = ServiceFactory.CreateService<LocationService>();

            foreach (var action in actionCollection) {
                ContentActionUrlInformation contentActionUrlInformation =
                    new ContentActionUrlInformation();

                contentActionUrlInformation.Action = action;
                ActionUrlInformationCollection actionUrlInformationCollection =
                    new ActionUrlInformationCollection();

                foreach (ActionUrl actionUrl in
                    actionUrlDao.GetActionUrls(contentType, contentId, action.Id)) {
                    ActionUrlInformation actionUrlInformation =
                        new ActionUrlInformation();
                    actionUrlInformation.ActionUrl = actionUrl;

                    //Setting the location(related business rules)
                    actionUrlInformation.UpdatedLocations.AddRange(
                        locationService.GetContentLocations(ContentType.ActionUrl, actionUrl.Id));

                    actionUrlInformationCollection.Add(actionUrlInformation);
                }

                contentActionUrlInformation.
                    ActionUrlInformationList.AddRange(actionUrlInformationCollection);

                contentActionUrlInformationCollection.Add(
                    contentActionUrlInformation);
            }

            return contentActionUrlInformationCollection;
        }

        /// <summary>
        /// Used for new and existing rows alike; SaveActionContents sends enabled contents here.
        /// </summary>
        public void SaveActionContent(ActionContent actionContent) {
            DaoFactory.CreateDao<IActionContentDao>().
                Save(actionContent);
        }

        public void SaveActionUrl(ActionUrl actionUrl) {
            DaoFactory.CreateDao<IActionUrlDao>().
                Save(actionUrl);
        }

        public ActionContentCollection GetActionContents(ContentType contentType, int contentId) {
            return DaoFactory.CreateDao<IActionContentDao>().
                GetActionContents(contentType, contentId);
        }

        public void DeleteActionContents(ContentType contentType, int contentId) {
            DaoFactory.CreateDao<IActionContentDao>()
                .DeleteActionContentByContentTypeContentId(contentType, contentId);
        }

        public void DeleteActionContent(int actionContentId) {
            DaoFactory.CreateDao<IActionContentDao>().DeleteById(actionContentId);
        }

        /// <summary>
        /// Deletes only the URL row; DeleteActionUrlById also removes the URL's content locations
        /// first.
        /// </summary>
        public void DeleteActionUrl(int actionUrlId) {
            DaoFactory.CreateDao<IActionUrlDao>().DeleteById(actionUrlId);
        }

        public Data.Entities.Action GetActionByActionId(int actionId) {
            return DaoFactory.CreateDao<IActionDao>().GetById(actionId);
        }

        public void SaveAction(Data.Entities.Action action) {
            DaoFactory.CreateDao<IActionDao>().Save(action);
        }

        public ActionCollection GetActionsBySiteIdActionType(int siteId, ActionType actionType) {
            return DaoFactory.CreateDao<IActionDao>().
                GetActionsBySiteIdActionType(siteId, actionType);
        }

        /// <summary>
        /// Same first-level-wins walk as the location overload, but only action contents whose
        /// action has the given type count, and the URL lookup ignores location. A level whose
        /// contents are all of other types counts as empty, and the walk moves on.
        /// </summary>
        public ActionInformationCollection GetActionInformationCollection(
            Dictionary<ContentType, int> contentTypeIdPairs, ActionType actionType) {

            IActionDao actionDao =
                DaoFactory.CreateDao<IActionDao>();
            ActionInformationCollection actionInformationCollection =
                new ActionInformationCollection();

            ActionContentCollection actionContents = null;

            int productId = contentTypeIdPairs[ContentType.Product];

            foreach (KeyValuePair<ContentType, int> contentTypeIdPair in contentTypeIdPairs) {
                actionContents =
                    GetActionContents(contentTypeIdPair.Key, contentTypeIdPair.Value, actionType);

                if (actionContents.Count > 0) {
                    foreach (ActionContent actionContent in actionContents) {

                        ActionInformation actionInformation = new ActionInformation();
                        actionInformation.Action =
                            actionDao.GetById(actionContent.ActionId);
                        actionInformation.ActionContent = actionContent;
                        actionInformation.ActionUrl =
                            GetActionUrl(ContentType.Product, productId, actionContent.ActionId);

                        actionInformationCollection.Add(actionInformation);
                    }
                    break;
                }
            }

            return actionInformationCollection;
        }

        /// <summary>
        /// The DAO returns every content of the item, and the type test happens here by loading
        /// each content's action with GetById. That costs one extra lookup per row.
        /// </summary>
        public ActionContentCollection GetActionContents(
            ContentType contentType, int contentId, ActionType actionType) {

            IActionDao actionDao =
                DaoFactory.CreateDao<IActionDao>();
            IActionContentDao actionContentDao =
                DaoFactory.CreateDao<IActionContentDao>();
            ActionContentCollection retActionContents = new ActionContentCollection();

            ActionContentCollection actionContents =
                actionContentDao.GetActionContents(contentType, contentId);
            foreach (ActionContent actionContent in actionContents) {
                if (actionDao.GetById(actionContent.ActionId).ActionType ==
                    actionType) {

                    retActionContents.Add(actionContent);
                }
            }

            return retActionContents;
        }

        /// <summary>
        /// Get Action for a specific siteId, action type and action Name
        /// </summary>
        /// <param name="siteId">Site ID</param>
        /// <param name="actionType">Action Type</param>
        /// <param name="name">Action name</param>
        /// <returns>Action entity</returns>
        public Data.Entities.Action GetAction(int siteId, ActionType actionType, String name) {
            return DaoFactory.CreateDao<IActionDao>().GetAction(siteId, actionType, name);
        }

        /// <summary>
        /// Get Action from database
        /// </summary>
        /// <param name="actionId">Action Id</param>
        /// <returns>Action entity</returns>
        public Data.Entities.Action GetAction(int actionId) {
            return DaoFactory.CreateDao<IActionDao>().GetById(actionId);
        }

        public void DeleteActionsBySiteId(int siteId) {
            DaoFactory.CreateDao<IActionDao>().DeleteActionsBySiteId(siteId);
        }

        /// <summary>
        /// Finds the first action content flagged DefaultAction, scanning levels in enumeration
        /// order and contents in DAO order. found carries the inner break out of the outer loop, so
        /// the first default wins even if a later level also has one. Null means no level has a
        /// default. Requires a Product entry.
        /// </summary>
        public ActionInformation GetDefaultActionInformation(
            Dictionary<ContentType, int> contentTypeIdPairs, GeoLocation geoLocation) {

            IActionDao actionDao =
                DaoFactory.CreateDao<IActionDao>();
            ActionInformation actionInformation = null;

            ActionContentCollection actionContents = null;
            bool found = false;

            int productId = contentTypeIdPairs[ContentType.Product];

            foreach (KeyValuePair<ContentType, int> contentTypeIdPair in contentTypeIdPairs) {
                actionContents =
                    GetActionContents(contentTypeIdPair.Key, contentTypeIdPair.Value);

                if (actionContents.Count > 0) {
                    foreach (ActionContent actionContent in actionContents) {
                        if (actionContent.DefaultAction) {

                            actionInformation = new ActionInformation();
                            actionInformation.Action =
                                actionDao.GetById(actionContent.ActionId);
                            actionInformation.ActionContent = actionContent;
                            // As with the collection lookup, the URL comes from the product and
                            // the location, whichever level held the default.
                            actionInformation.ActionUrl =
                                GetActionUrl(ContentType.Product,productId, actionContent.ActionId, geoLocation);

                            found = true;
                            break;
                        }
                    }
                }

                if (found) {
                    break;
                }
            }

            return actionInformation;
        }

        /// <summary>
        /// Model counterpart of GetDefaultActionInformation. It needs a Model entry instead of
        /// Product, and it looks up the URL for the model without any location.
        /// </summary>
        public ActionInformation GetModelDefaultActionInformation(
            Dictionary<ContentType, int> contentTypeIdPairs) {

            IActionDao actionDao =
                DaoFactory.CreateDao<IActionDao>();
            ActionInformation actionInformation = null;

            ActionContentCollection actionContents = null;
            bool found = false;

            int modelId = contentTypeIdPairs[ContentType.Model];

            foreach (KeyValuePair<ContentType, int> contentTypeIdPair in contentTypeIdPairs) {
                actionContents =
                    GetActionContents(contentTypeIdPair.Key, contentTypeIdPair.Value);

                if (actionContents.Count > 0) {
                    foreach (ActionContent actionContent in actionContents) {
                        if (actionContent.DefaultAction) {

                            actionInformation = new ActionInformation();
                            actionInformation.Action =
                                actionDao.GetById(actionContent.ActionId);
                            actionInformation.ActionContent = actionContent;
                            actionInformation.ActionUrl =
                                GetActionUrl(ContentType.Model, modelId, actionContent.ActionId);

                            found = true;
                            break;
                        }
                    }
                }

                if (found) {
                    break;
                }
            }

            return actionInformation;
        }

        /// <summary>
        /// Picks the first action that can be shown. An enabled click-through qualifies only with a
        /// non-empty URL. An enabled lead action qualifies unless it is PrimaryLeadForm. Example: a
        /// level holding PrimaryLeadForm and an enabled click-through with a URL yields the
        /// click-through; a level with only PrimaryLeadForm yields nothing, and the next level is
        /// tried.
        /// </summary>
        public ActionInformation GetActionInformation(
           Dictionary<ContentType, int> contentTypeIdPairs) {

            IActionDao actionDao =
                DaoFactory.CreateDao<IActionDao>();
            ActionInformation actionInformation = null;

            ActionContentCollection actionContents = null;

            int productId = contentTypeIdPairs[ContentType.Product];

            foreach (KeyValuePair<ContentType, int> contentTypeIdPair in contentTypeIdPairs) {
                actionContents =
                    GetActionContents(contentTypeIdPair.Key, contentTypeIdPair.Value);

                if (actionContents.Count > 0) {
                    foreach (ActionContent actionContent in actionContents) {

                        actionInformation = new ActionInformation();
                        actionInformation.Action =
                            actionDao.GetById(actionContent.ActionId);
                        actionInformation.ActionContent = actionContent;
                        actionInformation.ActionUrl =
                            GetActionUrl(ContentType.Product,productId, actionContent.ActionId);

                        //Added to return lead form only if click through exists, otherwise go until a click is found
                        if (actionInformation.Action.ActionType == ActionType.ClickThrough && actionInformation.ActionContent.Enabled 
                            && actionInformation.ActionUrl != null && !String.IsNullOrEmpty(actionInformation.ActionUrl.Url)) {
                                break;
                        }

                        if (actionInformation.Action.ActionType == ActionType.Lead
                            && actionInformation.ActionContent.Enabled
                            && actionInformation.Action.Name != "PrimaryLeadForm") {
                                break;
                        }

                        // Clearing it marks this content as rejected, so the check after the loop
                        // can tell a match from simply running out of contents.
                        actionInformation = null;
                    }
                    // Non-null here only when a break above kept a match, which ends the walk over
                    // levels.
                    if (actionInformation != null) {
                        break;
                    }
                }
            }

            return actionInformation;
        }

        /// <summary>
        /// Enabled contents are saved. A disabled one is deleted only if it already has a row, that
        /// is an Id above 0. A disabled content with Id 0 is neither saved nor deleted.
        /// </summary>
        public void SaveActionContents(ActionContentCollection actionContents) {
            foreach (ActionContent actionContent in actionContents) {
                if (actionContent.Enabled) {
                    SaveActionContent(actionContent);
                }
                else if (actionContent.Id > 0) {
                    DeleteActionContent(actionContent.Id);
                }
            }
        }

        public void DeleteActionContentBySiteId(int siteId) {
            DaoFactory.CreateDao<IActionContentDao>()
                .DeleteActionContentBySiteId(siteId);
        }

        public void DeleteActionUrlsBySiteId(int siteId) {
            DaoFactory.CreateDao<IActionUrlDao>()
                .DeleteActionUrlsBySiteId(siteId);
        }

        /// <summary>
        /// Looks up one named action of the site and returns the first level that has a content row
        /// for it. Needs both Product and Site entries. If no action has that type and name,
        /// actionId stays 0, the content lookups use 0, and Action on any result is null.
        /// </summary>
        public ActionInformation GetActionInformation(
            Dictionary<ContentType, int> contentTypeIdPairs,
            ActionType actionType, string actionName) {

            IActionDao actionDao =
                DaoFactory.CreateDao<IActionDao>();
            ActionInformation actionInformation = null;

            ActionContent actionContent = null;

            int productId = contentTypeIdPairs[ContentType.Product];
            int siteId = contentTypeIdPairs[ContentType.Site];
            int actionId = 0;

            Data.Entities.Action actionTemp =
                actionDao.GetAction(siteId, actionType, actionName);

            if (actionTemp != null) {
                actionId = actionTemp.Id;
            }

            foreach (KeyValuePair<ContentType, int> contentTypeIdPair in contentTypeIdPairs) {
                actionContent =
                    GetActionContent(
                        contentTypeIdPair.Key,
                        contentTypeIdPair.Value,
                        actionId);

                if (actionContent != null) {

                    actionInformation = new ActionInformation();
                    actionInformation.Action = actionTemp;
                    actionInformation.ActionContent = actionContent;
                    actionInformation.ActionUrl =
                        GetActionUrl(ContentType.Product,
                        productId, actionContent.ActionId);

                    break;
                }
            }

            return actionInformation;
        }

        /// <summary>
        /// All leads are saved through one DAO inside a single transaction. A failing save keeps
        /// Complete from running, so earlier saves roll back too, provided the DAO enlists.
        /// </summary>
        public void SaveLeads(LeadCollection leads) {
            ILeadDao leadDao =
                DaoFactory.CreateDao<ILeadDao>();

            using (TransactionScope scope = new TransactionScope()) {

                foreach (Lead lead in leads) {
                    leadDao.Save(lead);
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Get Action from database using Site Id and Action name
        /// </summary>
        /// <param name="siteId">Site Id</param>
        /// <param name="actionName">Action name</param>
        /// <returns>Action entity</returns>
        public Data.Entities.Action GetAction(int siteId, string actionName) {
            return DaoFactory.CreateDao<IActionDao>().
                GetAction(siteId, actionName);
        }

        /// <summary>
        /// The Product entry is optional here, unlike in the other lookups. Without it no Action is
        /// loaded and no URL is set, so a match carries only its ActionContent. With it, productId
        /// above 0 gates the URL lookup, so a Product entry of 0 also skips the URL.
        /// </summary>
        public ActionInformation GetActionInformation(
            Dictionary<ContentType, int> contentTypeIdPairs, int actionId) {

            IActionDao actionDao =
                DaoFactory.CreateDao<IActionDao>();
            ActionInformation actionInformation = null;

            ActionContent actionContent = null;
            Data.Entities.Action action = null;

            int productId = 0;

            if (contentTypeIdPairs.ContainsKey(ContentType.Product)) {
                productId = contentTypeIdPairs[ContentType.Product];
                // Action is loaded only in this branch; callers that give no Product get a null
                // Action on the result.
                action =
                    actionDao.GetById(actionId);
            }

            foreach (KeyValuePair<ContentType, int> contentTypeIdPair in contentTypeIdPairs) {
                actionContent =
                    GetActionContent(contentTypeIdPair.Key,
                            contentTypeIdPair.Value, actionId);

                if (actionContent != null) {

                    actionInformation = new ActionInformation();
                    actionInformation.Action = action;
                    actionInformation.ActionContent = actionContent;
                    if (productId > 0) {
                        actionInformation.ActionUrl =
                            GetActionUrl(ContentType.Product,
                            productId, actionContent.ActionId);
                    }

                    break;
                }
            }

            return actionInformation;
        }

        /// <summary>
        /// Builds an id of the form product_middle_module with invariant formatting. The middle
        /// part is v for a vendor website link, otherwise p for a product website link, otherwise
        /// the action id. Vendor wins when both flags are set. Example: product 12, action 5,
        /// module 3 gives 12_5_3, or 12_v_3 with isVendorWebsite.
        /// </summary>
        public string CreateClickthroughLinkId(
            int productId, int actionId,
            int moduleInstanceId, bool isVendorWebsite, bool isProductWebsite) {

            string linkId = string.Format(CultureInfo.InvariantCulture,
                "{0}_{1}_{2}", productId, actionId, moduleInstanceId);

            if (isVendorWebsite) {
                linkId = string.Format(CultureInfo.InvariantCulture,
                "{0}_{1}_{2}", productId, "v", moduleInstanceId);
            }
            else if (isProductWebsite) {
                linkId = string.Format(CultureInfo.InvariantCulture,
                "{0}_{1}_{2}", productId, "p", moduleInstanceId);
            }
            else {
                linkId = string.Format(CultureInfo.InvariantCulture,
                "{0}_{1}_{2}", productId, actionId, moduleInstanceId);
            }

            return linkId;
        }

        /// <summary>
        /// Same rules with the model id appended as a fourth part. Example: product 12, action 5,
        /// module 3, model 7 gives 12_5_3_7, or 12_p_3_7 when only isProductWebsite is set.
        /// </summary>
        public string CreateClickthroughLinkId(
           int productId, int actionId,
           int moduleInstanceId, bool isVendorWebsite, bool isProductWebsite, int modelId) {

            string linkId = string.Format(CultureInfo.InvariantCulture,
                "{0}_{1}_{2}_{3}", productId, actionId, moduleInstanceId, modelId);

            if (isVendorWebsite) {
                linkId = string.Format(CultureInfo.InvariantCulture,
                "{0}_{1}_{2}_{3}", productId, "v", moduleInstanceId, modelId);
            }
            else if (isProductWebsite) {
                linkId = string.Format(CultureInfo.InvariantCulture,
                "{0}_{1}_{2}_{3}", productId, "p", moduleInstanceId, modelId);
            }
            else {
                linkId = string.Format(CultureInfo.InvariantCulture,
                "{0}_{1}_{2}_{3}", productId, actionId, moduleInstanceId, modelId);
            }

            return linkId;
        }

        public void DeleteActionContentByVendorId(int vendorId) {
            DaoFactory.CreateDao<IActionContentDao>()
                .DeleteActionContentByVendorId(vendorId);
        }

        public int GetActionContentCountByVendorId(int vendorId) {
            return DaoFactory.CreateDao<IActionContentDao>()
                .GetActionContentCountByVendorId(vendorId);
        }

        /// <summary>
        /// contentIds is a single string of ids passed on to the DAO; its format is set there.
        /// </summary>
        public ActionContentCollection GetEnabledActionContent(ContentType contentType, string contentIds) {
            return DaoFactory.CreateDao<IActionContentDao>()
                .GetEnabledActionContent(contentType, contentIds);
        }

        public ActionUrlCollection GetEnabledActionUrl(ContentType contentType, string contentIds,
            GeoLocation location) {
            return DaoFactory.CreateDao<IActionUrlDao>()
                .GetEnabledActionUrl(contentType, contentIds, location);
        }

        /// <summary>
        /// Same DAO call as DeleteActionContent.
        /// </summary>
        public void DeleteActionContentByActionContentId(int actionContentId) {
            DaoFactory.CreateDao<IActionContentDao>()
                .DeleteById(actionContentId);
        }

        /// <summary>
        /// Parses a comma-separated id list and loads each lead with its own query, keeping the
        /// list order. int.Parse throws FormatException on an empty item, so an empty string or a
        /// trailing comma, as in 3,4, makes the call fail. Spaces around a number are accepted, and
        /// a null list throws from Split.
        /// </summary>
        public LeadCollection GetLeads(string leadIdList) {
            LeadCollection leadCollection = new LeadCollection();
            string[] leadIdArray = leadIdList.Split(',');
            foreach (string leadId in leadIdArray) {
                leadCollection.Add(GetLead(int.Parse(leadId, CultureInfo.InvariantCulture)));
            }
            return leadCollection;
        }

        /// <summary>
        /// Groups the action contents of several items by ContentId, pairing each with its action.
        /// Actions are cached in a local collection, so each distinct action id is fetched once per
        /// call: ten contents over two actions cost two GetAction calls. Items with no contents get
        /// no key in the result.
        /// </summary>
        public Dictionary<int, ActionContentInformationCollection> GetActionContentInformation(
            ContentType contentType, string contentIds) {
            Dictionary<int, ActionContentInformationCollection> actionContentInformationList =
                new Dictionary<int, ActionContentInformationCollection>();

            ActionCollection actionCollection = new ActionCollection();

            foreach (ActionContent actionContent in
                DaoFactory.CreateDao<IActionContentDao>().GetActionContentList(contentType, contentIds)) {
                ActionContentInformation actionContentInformation =
                    new ActionContentInformation();

                Data.Entities.Action actionItem =
                    actionCollection.FirstOrDefault(a => a.Id == actionContent.ActionId);

                if (actionItem == null) {
                    actionItem = GetAction(actionContent.ActionId);
                    actionCollection.Add(actionItem);
                }
                actionContentInformation.ActionContent = actionContent;
                actionContentInformation.Action = actionItem;

                // The first content of an item creates its collection; later ones are appended in
                // DAO order.
                if (actionContentInformationList.ContainsKey(actionContent.ContentId)) {
                    actionContentInformationList[actionContent.ContentId].Add(actionContentInformation);
                }
                else {
                    actionContentInformationList[actionContent.ContentId] =
                        new ActionContentInformationCollection();
                    actionContentInformationList[actionContent.ContentId].Add(
                        actionContentInformation);
                }
            }

            return actionContentInformationList;
        }

        /// <summary>
        /// Same pairing for results grouped by category or vendor level, which the DAO returns
        /// already keyed by id. Only Category and Vendor are handled; any other level type yields
        /// an empty dictionary. The two DAO methods take contentIds and itemContentType in opposite
        /// argument orders.
        /// </summary>
        public Dictionary<int, ActionContentInformationCollection> GetLevelActionContentInformation(
            ContentType levelContentType, ContentType itemContentType, string contentIds) {
            Dictionary<int, ActionContentInformationCollection> levelActionContentInformationList =
                new Dictionary<int, ActionContentInformationCollection>();

            ActionCollection actionCollection = new ActionCollection();

            IActionContentDao actionContentDao =
                            DaoFactory.CreateDao<IActionContentDao>();

            Dictionary<int, ActionContentCollection> actionDetailList =
                new Dictionary<int, ActionContentCollection>();

            if (levelContentType == ContentType.Category) {
                actionDetailList =
                    actionContentDao.GetCategoryLevelActionContentInformation(contentIds, itemContentType);
            }
            else if (levelContentType == ContentType.Vendor) {
                actionDetailList =
                    actionContentDao.GetVendorLevelActionContentInformation(itemContentType, contentIds);
            }

            foreach (int productNProductsCategoryId in actionDetailList.Keys) {
                ActionContentCollection actionContentCollection =
                    actionDetailList[productNProductsCategoryId];

                ActionContentInformationCollection actionContentInformationCollection =
                    new ActionContentInformationCollection();

                foreach (ActionContent actionContent in
                    actionContentCollection) {

                    ActionContentInformation actionContentInformation =
                        new ActionContentInformation();

                    Data.Entities.Action actionItem =
                        actionCollection.FirstOrDefault(a => a.Id == actionContent.ActionId);

                    if (actionItem == null) {
                        actionItem = GetAction(actionContent.ActionId);
                        actionCollection.Add(actionItem);
                    }
                    actionContentInformation.ActionContent = actionContent;
                    actionContentInformation.Action = actionItem;

                    actionContentInformationCollection.Add(
                        actionContentInformation);
                }

                // Assignment through the indexer gives exactly one entry per DAO key.
                levelActionContentInformationList[productNProductsCategoryId] =
                    actionContentInformationCollection;
            }

            return levelActionContentInformationList;
        }

        /// <summary>
        /// Single-item form. The id is turned into an invariant string so the same list-based DAO
        /// call as the multi-item overload can be used, and actions are cached the same way.
        /// </summary>
        public ActionContentInformationCollection GetActionContentInformation(
            ContentType contentType, int contentId) {
            ActionContentInformationCollection actionContentInformationList =
                new ActionContentInformationCollection();

            ActionContentCollection actionContentList =
                new ActionContentCollection();

            ActionCollection actionCollection = new ActionCollection();

            actionContentList =
              DaoFactory.CreateDao<IActionContentDao>().
                  GetActionContentList(contentType, contentId.ToString(CultureInfo.InvariantCulture));

            foreach (ActionContent actionContent in
              actionContentList) {
                ActionContentInformation actionContentInformation =
                    new ActionContentInformation();

                Data.Entities.Action actionItem =
                    actionCollection.FirstOrDefault(a => a.Id == actionContent.ActionId);

                if (actionItem == null) {
                    actionItem = GetAction(actionContent.ActionId);
                    actionCollection.Add(actionItem);
                }

                actionContentInformation.Action = actionItem;
                actionContentInformation.ActionContent = actionContent;

                actionContentInformationList.Add(
                    actionContentInformation);
            }

            return actionContentInformationList;
        }

        /// <summary>
        /// Renders the form's confirmation email for the submitted leads. With no leads, the
        /// template is not processed and an empty string is returned; leadForm is read only when
        /// there are leads. The template sees two entries: context, a LeadDetail built from the
        /// leads and site, and util, a ScriptingContentHelper.
        /// </summary>
        public string ProcessLeadConfirmationEmail(
            LeadCollection leads, LeadForm leadForm, int siteId) {
            string result = string.Empty;
            System.Collections.Hashtable context = new Hashtable();
            ArticleService articleService =
                ServiceFactory.CreateService<ArticleService>();

            if (leads.Any()) {
                SetLeadConfirmationEmailContext(leads, context, siteId);

                context.Add("util", new ScriptingContentHelper());

                result = articleService.
                    ProcessEmailTemplate(
                       leadForm.ConfirmationEmailTemplate, context);
            }
            return result;
        }

        /// <summary>
        /// Public so callers can fill their own template context. Hashtable.Add throws
        /// ArgumentException if the table already holds a context key.
        /// </summary>
        public void SetLeadConfirmationEmailContext(LeadCollection leads,
            Hashtable context, int siteId) {
            var leadsDetail = new LeadDetail(leads, siteId);
            context.Add("context", leadsDetail);
        }

        #region Location filter related methods
        #region GetActionInformationCollection & GetDefaultActionInformation for leads

        /// <summary>
        /// Used to get ActionInformationCollection.
        /// It uses the new implementation using bit flags for geo location filter implementation.
        /// </summary>
        /// <param name="contentTypeIdPairs"></param>
        /// <param name="location"></param>
        /// <param name="productId"></param>
        /// <returns></returns>
        public ActionInformationCollection GetActionInformationCollection(
            Dictionary<ContentType, int> contentTypeIdPairs, GeoLocation location,
            int productId) {

            // Applies the country filter to GetActionInformationCollection's result. Actions with
            // no location row for the product pass unchanged. Actions with rows pass only when at
            // least one of the four flag pairs shares a set bit. Example: Flag1 0b0110 and
            // CountryFlag1 0b0100 give 0b0100, which is above 0, so the action is kept; if all
            // four ANDs are 0, it is dropped.
            IContentLeadActionLocationDao contentLeadActionLocationDao =
                DaoFactory.CreateDao<IContentLeadActionLocationDao>();

            ActionInformationCollection leadActionCollectionForProductCategory =
                this.GetActionInformationCollection(contentTypeIdPairs, location);

            ActionInformationCollection geoFilteredActionInformationCollection =
                new ActionInformationCollection();

            // The product id goes in as an invariant string because the DAO method takes an id
            // list; here it is a list of one.
            ContentLeadActionLocationCollection applicableActiveActionsForProduct =
                contentLeadActionLocationDao.GetLeadActionLocationCollectionByProductIdList(productId.ToString(CultureInfo.InvariantCulture));

            // Holds every action that has any location row for the product; being in this list is
            // what turns the country filter on for that action.
            List<int> unFilteredActionIdList =
                applicableActiveActionsForProduct.Select(clal => clal.ActionId).ToList();

            // An action with several rows passes if any single row matches, since its id then
            // lands in this list.
            List<int> geoFilteredActionIdList =
            applicableActiveActionsForProduct.Where(clal =>
                (clal.Flag1 & location.CountryFlag1) > 0 ||
                (clal.Flag2 & location.CountryFlag2) > 0 ||
                (clal.Flag3 & location.CountryFlag3) > 0 ||
                (clal.Flag4 & location.CountryFlag4) > 0).Select(clal => clal.ActionId).ToList();

            // Entries are added in the order of the source collection, so the relative order from
            // the level walk is kept.
            leadActionCollectionForProductCategory.ToList().ForEach(aic => {
                if (unFilteredActionIdList.Contains(aic.Action.Id)) {
                    if (geoFilteredActionIdList.Contains(aic.Action.Id)) {
                        geoFilteredActionInformationCollection.Add(aic);
                    }
                }
                else {
                    geoFilteredActionInformationCollection.Add(aic);
                }
            });

            return geoFilteredActionInformationCollection;
        }

        /// <summary>
        /// Applies the same country rule to the single default action. It becomes null only when it
        /// has location rows for the product and none of them matches; a default with no rows is
        /// kept. The inner call has already settled on the first default, so dropping it does not
        /// try a later one.
        /// </summary>
        public ActionInformation GetDefaultActionInformation(
            Dictionary<ContentType, int> contentTypeIdPairs, GeoLocation geoLocation,
            int productId) {

            IContentLeadActionLocationDao contentLeadActionLocationDao =
                DaoFactory.CreateDao<IContentLeadActionLocationDao>();

            ActionInformation defaultActionInformaion =
                this.GetDefaultActionInformation(contentTypeIdPairs, geoLocation);

            ActionInformationCollection geoFilteredActionInformationCollection =
                new ActionInformationCollection();

            ContentLeadActionLocationCollection applicableActiveActionsForProduct =
                contentLeadActionLocationDao.GetLeadActionLocationCollectionByProductIdList(productId.ToString(CultureInfo.InvariantCulture));

            List<int> unFilteredActionIdList =
                applicableActiveActionsForProduct.Select(clal => clal.ActionId).ToList();

            List<int> geoFilteredActionIdList =
            applicableActiveActionsForProduct.Where(clal =>
                (clal.Flag1 & geoLocation.CountryFlag1) > 0 ||
                (clal.Flag2 & geoLocation.CountryFlag2) > 0 ||
                (clal.Flag3 & geoLocation.CountryFlag3) > 0 ||
                (clal.Flag4 & geoLocation.CountryFlag4) > 0).Select(clal => clal.ActionId).ToList();

            if (defaultActionInformaion != null) {
                if (unFilteredActionIdList.Contains(defaultActionInformaion.Action.Id)) {
                    if (!geoFilteredActionIdList.Contains(defaultActionInformaion.Action.Id)) {
                        defaultActionInformaion = null;
                    }
                }
            }
            return defaultActionInformaion;
        }

        #endregion
        #endregion

        /// <summary>
        /// limit goes to the DAO unchanged; which actions count as updated is decided there.
        /// </summary>
        public ActionCollection GetUpdatedActions(int limit) {
            return DaoFactory.CreateDao<IActionDao>()
                .GetUpdatedActions(limit);
        }

        /// <summary>
        /// actionIds is a single string of ids for the DAO, and contentModified is passed on along
        /// with it.
        /// </summary>
        public void UpdateModifiedStatusOfActions(string actionIds, Boolean contentModified) {
            DaoFactory.CreateDao<IActionDao>()
                .UpdateModifiedStatusOfActions(actionIds, contentModified);
        }

        /// <summary>
        /// Content locations stored under ContentType.ActionUrl and this id are removed before the
        /// URL itself. This is the same key GetContentActionUrlInformationList reads them by, so
        /// they are not left behind for a deleted URL.
        /// </summary>
        public void DeleteActionUrlById(int actionUrlId) {
            DaoFactory.CreateDao<IContentLocationDao>()
                .DeleteContentLocations(ContentType.ActionUrl, actionUrlId);

            DaoFactory.CreateDao<IActionUrlDao>().DeleteById(actionUrlId);
        }

        /// <summary>
        /// Builds a product lead but does not save it: status Created, enabled, not archived, with
        /// ThankYouPage as its origin. Callers must pass it to SaveLead or SaveLeads to store it.
        /// The IP text and its numeric form are copied exactly as given.
        /// </summary>
        public Lead GetProductLead(int SiteId, int productId, int actionId, string ip,
            long numericalIp, int userId, int vendorId) {
            Lead ProductLead = new Lead();

            ProductLead.SiteId = SiteId;
            ProductLead.ActionId = actionId;
            ProductLead.ContentType = ContentType.Product;
            ProductLead.ContentId = productId;
            ProductLead.UserId = userId;
            ProductLead.VendorId = vendorId;
            ProductLead.IP = ip;
            ProductLead.IPNumeric = numericalIp;
            ProductLead.LeadStatus = LeadStatus.Created;
            ProductLead.Archived = false;
            ProductLead.Enabled = true;
            ProductLead.Origin = LeadOriginType.ThankYouPage;

            return ProductLead;
        }

        public ActionCollection GetQuestionaireTypeActions(int siteId) {
            return DaoFactory.CreateDao<IActionDao>()
                .GetQuestionaireTypeActions(siteId);
        }

        #endregion

    }
}
