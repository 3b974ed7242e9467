/*
 * Declares the mailing list operations a provider supplies, each taking a string list id: batch
 * subscribing BulkEmailUser entries, reading unsubscribed and bounced addresses, changing one
 * subscriber's email or subscription, and managing custom field options and segment rules.
 * ListBatchSubscribe reports its outcome as add, update and error counts.
 */
using System;
using System.Collections.Specialized;

namespace MelraDex.BulkEmail.Interfaces
{
    public interface IMailingListManager
    {
        ListBatchSubscribeResult ListBatchSubscribe(string listId, BulkEmailUserCollection emailSubscribers);
        StringCollection UnsubscribedList(string listId);
        void ClearUserField(string listId, string emailAddress, CustomFieldType fieldType, string fieldName);
        void AddCustomUserFieldOption(string listId, string optionName);
        string UpdateSegmentRule(string listId, string segmentName, string optionName);
        void DeleteCustomUserFieldOption(string listId, string optionName);
        StringCollection UnsubscribedAndBouncedList(string listId, DateTime startDate);
        void UpdateSubscriberEmail(string listId, string oldEmail, string newEmail, string name);
        void ChangeUserSubscription(string listId, string email, string name, bool subscribe);
    }
}
