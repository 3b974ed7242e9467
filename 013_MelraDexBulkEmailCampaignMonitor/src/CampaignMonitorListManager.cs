/*
 * Maintains subscribers, custom field options and segments on mailing lists through the createsend
 * library, using the API key details and the custom field names from the shared provider context.
 * Interests are stored as options of one multi-select custom field. AddCustomUserFieldOption and
 * DeleteCustomUserFieldOption manage that field's option set, UpdateSegmentRule builds a segment
 * matching one option, and ListBatchSubscribe and ClearUserField write per-subscriber values. The
 * unsubscribe and bounce queries page through results using the shared paging constants. Library
 * exceptions are rethrown as BulkEmailException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using createsend_dotnet;
using MelraDex.BulkEmail.Interfaces;

namespace MelraDex.BulkEmail.CampaignMonitor.Implementation
{
    /// <summary>
    /// Campaign Monitor Mailing List manager
    /// </summary>
    public class CampaignMonitorListManager: BaseCampaignMonitor, IMailingListManager
    {
        /// <summary>
        /// These paging and ordering values are shared by the unsubscribe and bounce queries.
        /// Results start at page 1, hold up to 100 rows per page and are ordered by date ascending.
        /// </summary>
        private const int PageNumber = 1;
        private const int PageSize = 100;
        private const string OrderField = "date";
        private const string OrderDirection = "asc";

        /// <summary>
        /// Constructor for Campaign Monitor Mailing list manager
        /// </summary>
        /// <param name="providerContext"></param>
        public CampaignMonitorListManager(CampaignMonitorProviderContext providerContext)
            : base(providerContext)
        {

        }

        #region IMailingListManager Members
        
        /// <summary>
        /// Performs process of new subscribers import
        /// </summary>
        /// <param name="listId">List ID</param>
        /// <param name="emailSubscribers">List of email subscribers</param>
        /// <returns>List batch subscribe results</returns>
        public ListBatchSubscribeResult ListBatchSubscribe(string listId, BulkEmailUserCollection emailSubscribers)
        {
            try
            {
                var result = new ListBatchSubscribeResult();
                var subscriber = new Subscriber(CampaignMonitorAuth, listId);
                var subscriberList = new List<SubscriberDetail>();
                // Each user becomes one SubscriberDetail. ConsentToTrack.Unchanged leaves any
                // existing tracking consent as it is.
                foreach (BulkEmailUser user in emailSubscribers)
                {
                    var subscriberDetails = new createsend_dotnet.SubscriberDetail();
                    subscriberDetails.EmailAddress = user.Email;
                    subscriberDetails.Name = user.Name;
                    subscriberDetails.ConsentToTrack = ConsentToTrack.Unchanged;
                    var customFieldSet = new List<createsend_dotnet.SubscriberCustomField>();
                    // Each interest adds its own entry under the same campaigns key, which is how
                    // several values of one multi-select field are sent. Interests A and B give
                    // campaigns=A and campaigns=B.
                    foreach (InterestGroup interestGroup in user.Interests)
                    {
                        var field = new createsend_dotnet.SubscriberCustomField();
                        field.Key = CampaignMonitorContext.CustomFieldNameOfCampaigns;
                        field.Value = interestGroup.Value;
                        customFieldSet.Add(field);
                    }
                    // The public user ID is optional and is formatted with invariant culture, so
                    // 42 becomes "42" on any server locale. The HMAC field below is added for
                    // every user.
                    if (user.PublicUserId != null)
                    {
                        var field = new createsend_dotnet.SubscriberCustomField();
                        field.Key = CampaignMonitorContext.CustomFieldNameOfPublicUserId;
                        field.Value = user.PublicUserId.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                        customFieldSet.Add(field);
                    }
                    var fieldHmac = new createsend_dotnet.SubscriberCustomField();
                    fieldHmac.Key = CampaignMonitorContext.CustomFieldNameOfHMACKey;
                    fieldHmac.Value = user.HMACKey;
                    customFieldSet.Add(fieldHmac);
                    
                    subscriberDetails.CustomFields = customFieldSet;
                    subscriberList.Add(subscriberDetails);
                }
                // One import call covers the whole batch, and the false argument is the
                // resubscribe flag.
                var status = subscriber.Import(subscriberList, false);
                // New subscribers count as adds, existing ones as updates, and each failure detail
                // as one error.
                result.AddCount = status.TotalNewSubscribers;
                result.ErrorCount = status.FailureDetails.Count;
                result.UpdateCount = status.TotalExistingSubscribers;
                return result;
            }
            catch (CreatesendException ex)
            {
                // A failing import can carry partial results. When none are attached, the
                // library's message is used with a count of 1.
                var errorResults = ex.Data["ErrorResult"] as ErrorResult<BulkImportResults>;
                if (errorResults == null || errorResults.ResultData == null)
                    throw new BulkEmailException(ex.Message, 1);
                var errorMessages = new StringBuilder();
                // Failures are joined as email:message with no separator, and the error count
                // passed on is the number of failures.
                foreach (var details in errorResults.ResultData.FailureDetails)
                {
                    errorMessages.Append(details.EmailAddress + ":" + details.Message);
                }

                throw new BulkEmailException(errorMessages.ToString(), errorResults.ResultData.FailureDetails.Count);
            }
            catch (Exception ex)
            {
                // Any other exception, such as a null user collection, is wrapped with a count of
                // 1. The BulkEmailException thrown by the handler above is not caught here,
                // because sibling catch clauses do not handle each other's exceptions.
                throw new BulkEmailException(ex.Message, 1);
            }
        }

        /// <summary>
        /// Gets list of unsubscribed emails for the specified list ID
        /// </summary>
        /// <param name="listId">List ID</param>
        /// <returns>Unsubscribed e-mail addresses</returns>
        public StringCollection UnsubscribedList(string listId)
        {
            try
            {
                var list = new List(CampaignMonitorAuth, listId);
                PagedCollection<SubscriberDetail> result;
                StringCollection collection = new StringCollection();
                // The first page is fetched on its own because its NumberOfPages tells how many
                // further requests are needed.
                result = list.Unsubscribed(_startDate, PageNumber, PageSize, OrderField, OrderDirection, false);
                foreach (SubscriberDetail item in result.Results)
                {
                    collection.Add(item.EmailAddress);
                }
                // Any further pages are requested one at a time with the same page size.
                int pageCount = result.NumberOfPages;
                // With 3 pages the loop fetches pages 2 and 3. With 0 or 1 page it does not run.
                for (int pageNumber = PageNumber + 1; pageNumber <= pageCount; pageNumber++)
                {
                    result = list.Unsubscribed(_startDate, pageNumber, PageSize, OrderField, OrderDirection, false);
                    foreach (SubscriberDetail item in result.Results)
                    {
                        collection.Add(item.EmailAddress);
                    }
                }
                return collection;
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        /// This fixed lower date bound is used by every request in UnsubscribedList, so that method
        /// has no caller-chosen period.
        /// </summary>
        private DateTime _startDate = new DateTime(1999,12,31);
        
        /// <summary>
        /// Clears user's field (Used to delete campaigns that user was subscribed before)
        /// </summary>
        /// <param name="listId">List ID</param>
        /// <param name="emailAddress">User's email</param>
        /// <param name="fieldType">Field type</param>
        /// <param name="fieldName">Field name</param>
        public void ClearUserField(string listId, string emailAddress, CustomFieldType fieldType, string fieldName)
        {
            try
            {
                var subscriber = new Subscriber(CampaignMonitorAuth, listId);
                var customFieldSet = new List<SubscriberCustomField>();
                var field = new SubscriberCustomField();
                field.Key = fieldName;
                // The clearing value depends on the field type. A multi-select-many field gets an
                // empty string, multi-select-one gets the literal clear_this_value, and every
                // other type gets null.
                if(fieldType == CustomFieldType.MultiSelectMany)
                    field.Value = string.Empty;
                else if(fieldType == CustomFieldType.MultiSelectOne)
                    field.Value = "clear_this_value";
                else
                    field.Value = null;
                customFieldSet.Add(field);
                // Add with resubscribe set to true writes the cleared field and makes the address
                // active. The Unsubscribe that follows means the subscriber always ends
                // unsubscribed, whatever its earlier status.
                subscriber.Add(emailAddress, null, customFieldSet, true, createsend_dotnet.ConsentToTrack.Unchanged);
                subscriber.Unsubscribe(emailAddress);
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        /// Adds a new custom field option (interest)
        /// </summary>
        /// <param name="listId">List ID</param>
        /// <param name="optionName">Option name</param>
        public void AddCustomUserFieldOption(string listId, string optionName)
        {
            try
            {
                var list = new List(CampaignMonitorAuth, listId);
                var options = new List<string>();
                options.Add(optionName);
                var customFieldName = CampaignMonitorContext.CustomFieldNameOfCampaigns;
                bool found = false;
                // The campaigns field is found by display name, and the true flag keeps the
                // existing options, so the new one is appended. Only the first match is updated.
                foreach (var listField in list.CustomFields())
                {
                    if (listField.FieldName == customFieldName)
                    {
                       list.UpdateCustomFields(listField.Key, options, true);
                       found = true;
                       break;
                    }
                }
                // If the list has no such field yet, it is created as multi-select-many with this
                // single option, so both paths end with the option present.
                if (!found)
                {
                    list.CreateCustomField(customFieldName, CustomFieldDataType.MultiSelectMany, options);
                }
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        /// Creates a new segment if it doesn't exists
        /// </summary>
        /// <param name="listId">List ID</param>
        /// <param name="segmentName">Segment Name</param>
        /// <param name="optionName">Option name</param>
        public string UpdateSegmentRule(string listId, string segmentName, string optionName)
        {
            try
            {
                var list = new List(CampaignMonitorAuth, listId);
                var segmentRuleGroup = new SegmentRuleGroup();
                segmentRuleGroup.Rules = new SegmentRules();
                // Segments are matched by exact title. The first match has all its rules cleared
                // and replaced by one rule group, and its existing ID is returned.
                foreach (var segment in list.Segments())
                {
                    if (segment.Title == segmentName)
                    {
                        var articleSegment = new Segment(CampaignMonitorAuth, segment.SegmentID);
                        articleSegment.ClearRules();
                        // The rule tests the campaigns field, so option Spring gives the clause
                        // EQUALS Spring.
                        segmentRuleGroup.Rules.Add(new Rule
                        {
                            RuleType = CampaignMonitorContext.CustomFieldNameOfCampaigns,
                            Clause = "EQUALS " + optionName
                        });
                        articleSegment.AddRuleGroup(segmentRuleGroup);
                        return segment.SegmentID;
                    }
                }
                // No segment had the title, so a new one is created with the same single rule and
                // the provider's new segment ID is returned.
                segmentRuleGroup.Rules = new SegmentRules();
                var ruleGroups = new SegmentRuleGroups();
                segmentRuleGroup.Rules.Add(new Rule
                {
                    RuleType = CampaignMonitorContext.CustomFieldNameOfCampaigns,
                    Clause = "EQUALS " + optionName
                });
                ruleGroups.Add(segmentRuleGroup);
                return Segment.Create(CampaignMonitorAuth, listId, segmentName, ruleGroups);
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        /// Deletes custom user's field option
        /// </summary>
        /// <param name="listId">List ID</param>
        /// <param name="optionName">Option name</param>
        public void DeleteCustomUserFieldOption(string listId, string optionName)
        {
            try
            {
                var list = new List(CampaignMonitorAuth, listId);
                var options = new List<string>();
                var customFieldName = CampaignMonitorContext.CustomFieldNameOfCampaigns;
                foreach (var listField in list.CustomFields())
                {
                    if (listField.FieldName == customFieldName)
                    {
                        // The new option set is the old one minus every entry equal to optionName
                        // under ordinal comparison, so [A, B, C] minus B gives [A, C].
                        foreach (var oldOption in listField.FieldOptions)
                        {
                            if (oldOption != optionName)
                            {
                                options.Add(oldOption);
                            }
                        }
                        // The false flag replaces the field's options with this list instead of
                        // merging. When no field has the campaigns name, nothing is sent.
                        list.UpdateCustomFields(listField.Key, options, false);
                        break;
                    }
                }
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        /// Gets list of unsubscribed and bounced emails for the specified list ID
        /// </summary>
        /// <param name="listId">List ID</param>
        /// <param name="startDate">Start date of the unsubscribe period</param>
        /// <returns>Unsubscribed and bounced e-mail addresses</returns>
        public StringCollection UnsubscribedAndBouncedList(string listId, DateTime startDate)
        {
            try
            {
                var list = new createsend_dotnet.List(CampaignMonitorAuth, listId);
                var collection = new StringCollection();
                // The first page of each query is fetched only to learn its page count. The loops
                // below then request every page from 1, page 1 included.
                var unsubscribedResults = list.Unsubscribed(startDate, PageNumber, PageSize, OrderField,
                    OrderDirection, false);
                var bouncedResults = list.Bounced(startDate, PageNumber, PageSize, OrderField,
                    OrderDirection, false);
                var pageCount = unsubscribedResults.NumberOfPages;
                // With 250 unsubscribes and PageSize 100 there are 3 pages, so pages 1 to 3 are
                // read. An address that is both unsubscribed and bounced appears twice, because
                // StringCollection keeps duplicates.
                for (var i = 1; i <= pageCount; i++)
                {
                    unsubscribedResults = list.Unsubscribed(startDate, i, PageSize, OrderField, OrderDirection, false);
                    foreach (var item in unsubscribedResults.Results)
                    {
                        var address = item.EmailAddress;
                        collection.Add(address);
                    }
                }
                pageCount = bouncedResults.NumberOfPages;
                for (var i = 1; i <= pageCount; i++)
                {
                    bouncedResults = list.Bounced(startDate, i, PageSize, OrderField, OrderDirection, false);
                    foreach (var item in bouncedResults.Results)
                    {
                        var address = item.EmailAddress;
                        collection.Add(address);
                    }
                }
                return collection;
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        /// Updates subscribers email
        /// </summary>
        /// <param name="listId">List ID</param>
        /// <param name="oldEmail">Old email</param>
        /// <param name="newEmail">New email</param>
        /// <param name="name">User's name</param>
        public void UpdateSubscriberEmail(string listId, string oldEmail, string newEmail, string name)
        {
            try
            {
                var subscriber = new Subscriber(CampaignMonitorAuth, listId);
                // Null is passed for custom fields and false for resubscribe, so the address and
                // name change but an unsubscribed subscriber stays unsubscribed.
                subscriber.Update(oldEmail, newEmail, name, null, false, createsend_dotnet.ConsentToTrack.Unchanged);
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        /// <summary>
        /// Changes subscription status of the user
        /// </summary>
        /// <param name="listId">List ID</param>
        /// <param name="email">Subscriber's email</param>
        /// <param name="name">Subscriber's name</param>
        /// <param name="subscribe">Sign in - true, unsubscribe - false</param>
        public void ChangeUserSubscription(string listId, string email, string name, bool subscribe)
        {
            try
            {
                var subscriber = new Subscriber(CampaignMonitorAuth, listId);
                // Subscribing updates the record to the same address with resubscribe set to true,
                // which reactivates it. Unsubscribing only marks the address on this list.
                if (subscribe)
                    subscriber.Update(email, email, name, null, true,
                                      createsend_dotnet.ConsentToTrack.Unchanged);
                else
                    subscriber.Unsubscribe(email);
            }
            catch (CreatesendException ex)
            {
                var errorResult = ex.Data["ErrorResult"] as ErrorResult;
                throw new BulkEmailException("Campaign Monitor error " + errorResult.Message, 1);
            }
        }

        #endregion
    }
}
