// Stand-in for createsend_dotnet (Campaign Monitor's client; the service is hosted and can't be had):
// the data objects that this project sends and reads, written from its calls. See README, "stubs/".
using System;
using System.Collections.Generic;

namespace createsend_dotnet
{
    /// <summary>
    /// Whether the service may track a subscriber's opens and clicks. Unchanged keeps the stored
    /// choice.
    /// </summary>
    public enum ConsentToTrack
    {
        Unchanged
    }

    /// <summary>
    /// Kind of a list's custom field. MultiSelectMany: a subscriber may hold several of the
    /// field's options.
    /// </summary>
    public enum CustomFieldDataType
    {
        MultiSelectMany
    }

    /// <summary>
    /// A subscriber as sent to or read from a list.
    /// </summary>
    public class SubscriberDetail
    {
        public string EmailAddress { get; set; }

        public string Name { get; set; }

        public ConsentToTrack ConsentToTrack { get; set; }

        /// <summary>
        /// Custom field values. A key given several times holds several selections of a
        /// multi-select field.
        /// </summary>
        public List<SubscriberCustomField> CustomFields { get; set; }
    }

    /// <summary>
    /// One value of a subscriber's custom field; the key is the field's name, with or without the
    /// surrounding brackets. An empty or null value clears the field.
    /// </summary>
    public class SubscriberCustomField
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// A custom field defined on a list.
    /// </summary>
    public class ListCustomField
    {
        public string FieldName { get; set; }

        /// <summary>
        /// The field's key: its name in brackets, e.g. "[campaigns]".
        /// </summary>
        public string Key { get; set; }

        public CustomFieldDataType DataType { get; set; }

        public List<string> FieldOptions { get; set; }
    }

    /// <summary>
    /// A segment of a list.
    /// </summary>
    public class BasicSegment
    {
        public string ListID { get; set; }

        public string SegmentID { get; set; }

        public string Title { get; set; }
    }

    /// <summary>
    /// A list that a campaign is sent to.
    /// </summary>
    public class BasicList
    {
        public string ListID { get; set; }

        public string Name { get; set; }
    }

    /// <summary>
    /// One condition of a segment: RuleType names a custom field (or EmailAddress / Name), Clause
    /// is "EQUALS value".
    /// </summary>
    public class Rule
    {
        public string RuleType { get; set; }

        public string Clause { get; set; }
    }

    /// <summary>
    /// Rules of which at least one must hold.
    /// </summary>
    public class SegmentRules : List<Rule>
    {
    }

    /// <summary>
    /// A group of alternative rules.
    /// </summary>
    public class SegmentRuleGroup
    {
        public SegmentRules Rules { get; set; }
    }

    /// <summary>
    /// Rule groups of which every one must hold.
    /// </summary>
    public class SegmentRuleGroups : List<SegmentRuleGroup>
    {
    }

    /// <summary>
    /// One page of a list's subscribers.
    /// </summary>
    public class PagedCollection<T>
    {
        public T[] Results { get; set; }

        public int NumberOfPages { get; set; }
    }

    /// <summary>
    /// One page of a campaign's recipients or events.
    /// </summary>
    public class PagedResult<T>
    {
        public T[] Results { get; set; }

        public int NumberOfPages { get; set; }
    }

    /// <summary>
    /// A sent campaign.
    /// </summary>
    public class CampaignDetail
    {
        public string CampaignID { get; set; }

        public string Name { get; set; }

        public string Subject { get; set; }

        public DateTime SentDate { get; set; }

        public int TotalRecipients { get; set; }
    }

    /// <summary>
    /// A campaign not yet sent nor scheduled.
    /// </summary>
    public class DraftDetail
    {
        public string CampaignID { get; set; }

        public string Name { get; set; }

        public string Subject { get; set; }

        public DateTime DateCreated { get; set; }
    }

    /// <summary>
    /// Counts of a campaign.
    /// </summary>
    public class CampaignSummary
    {
        public int Recipients { get; set; }

        public int TotalOpened { get; set; }
    }

    /// <summary>
    /// What a campaign is sent to.
    /// </summary>
    public class CampaignListsAndSegments
    {
        public List<BasicList> Lists { get; set; }

        public List<BasicSegment> Segments { get; set; }
    }

    /// <summary>
    /// A recipient of a sent campaign.
    /// </summary>
    public class CampaignRecipient
    {
        public string EmailAddress { get; set; }

        public string ListID { get; set; }
    }

    /// <summary>
    /// An open of a campaign by a recipient.
    /// </summary>
    public class CampaignOpenDetail
    {
        public string EmailAddress { get; set; }
    }

    /// <summary>
    /// An unsubscribe through a campaign.
    /// </summary>
    public class CampaignUnsubscribeDetail : CampaignOpenDetail
    {
    }

    /// <summary>
    /// A click on a link of a campaign.
    /// </summary>
    public class CampaignClickDetail : CampaignOpenDetail
    {
        public string URL { get; set; }
    }

    /// <summary>
    /// A bounce of a campaign's mail: BounceType "Hard" or "Soft", and the reason.
    /// </summary>
    public class CampaignBounceDetail : CampaignOpenDetail
    {
        public string BounceType { get; set; }

        public string Reason { get; set; }
    }
}
