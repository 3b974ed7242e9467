// Stand-in for createsend_dotnet (Campaign Monitor's client; the service is hosted and can't be had):
// the in-process "service" that keeps lists, subscribers, custom fields, segments and campaigns in
// memory, written from this project's calls. See README, "stubs/".
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Net.Mail;

namespace createsend_dotnet
{
    /// <summary>
    /// The service's data, held in memory for the life of the process and shared by every object of
    /// this library. It knows one account: the one whose API key is appSettings "api_key" of the
    /// config file, with the client appSettings "CampaignMonitorClientId" and that client's list
    /// appSettings "CampaignMonitorDefaultList". Any other key, client or list is unknown and
    /// answered with a <see cref="CreatesendException"/>.
    /// </summary>
    internal static class CreatesendStore
    {
        // Error codes of this stand-in; 341 is the one the project tests for.
        internal const string InvalidEmailCode = "1";
        internal const string InvalidApiKeyCode = "100";
        internal const string InvalidListCode = "101";
        internal const string InvalidClientCode = "102";
        internal const string SubscriberNotInListCode = "203";
        internal const string SomeSubscribersFailedCode = "210";
        internal const string InvalidCustomFieldCode = "250";
        internal const string DuplicateCustomFieldCode = "255";
        internal const string InvalidSegmentCode = "270";
        internal const string DuplicateSegmentTitleCode = "271";
        internal const string InvalidSegmentRuleCode = "272";
        internal const string InvalidCampaignCode = "301";
        internal const string DuplicateCampaignNameCode = "303";
        internal const string InvalidCampaignFieldCode = "304";
        internal const string CampaignNotDraftCode = "321";
        internal const string CampaignNotScheduledCode = "340";
        internal const string CampaignCannotBeUnscheduledCode = "341";
        internal const string InvalidPagingCode = "400";

        private const string ApiKeySetting = "api_key";
        private const string ClientIdSetting = "CampaignMonitorClientId";
        private const string DefaultListSetting = "CampaignMonitorDefaultList";

        private static readonly object Sync = new object();
        private static readonly Dictionary<string, AccountData> Accounts = new Dictionary<string, AccountData>(StringComparer.Ordinal);

        /// <summary>
        /// Runs an action on the caller's account, one call at a time.
        /// </summary>
        internal static T Run<T>(AuthenticationDetails auth, Func<AccountData, T> action)
        {
            // Every call in this stub runs against data held in this process's memory, one call at
            // a time under a single lock, so the data lasts only as long as the process.
            // createsend_dotnet instead sends each call over HTTP to the hosted Campaign Monitor
            // API, which keeps the data.
            lock (Sync)
            {
                return action(GetAccount(auth));
            }
        }

        internal static void Run(AuthenticationDetails auth, Action<AccountData> action)
        {
            Run<object>(auth, account =>
            {
                action(account);
                return null;
            });
        }

        internal static CreatesendException Error(string code, string message)
        {
            return new CreatesendException(new ErrorResult { Code = code, Message = message });
        }

        internal static bool IsValidEmail(string address)
        {
            if (string.IsNullOrWhiteSpace(address) || address.Trim() != address)
            {
                return false;
            }

            try
            {
                var parsed = new MailAddress(address);
                return parsed.Address == address && parsed.Host.IndexOf('.') > 0 && !parsed.Host.EndsWith(".", StringComparison.Ordinal);
            }
            catch (FormatException)
            {
                return false;
            }
        }

        internal static string NewId()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// A custom field's name from a key given as "name" or "[name]".
        /// </summary>
        internal static string FieldName(string key)
        {
            string name = (key ?? string.Empty).Trim();
            if (name.Length >= 2 && name[0] == '[' && name[name.Length - 1] == ']')
            {
                name = name.Substring(1, name.Length - 2);
            }

            return name;
        }

        /// <summary>
        /// One page of an ordered sequence; pages count from 1.
        /// </summary>
        internal static T[] Page<T>(IList<T> ordered, int page, int pageSize, out int numberOfPages)
        {
            if (page < 1 || pageSize < 1)
            {
                throw Error(InvalidPagingCode, "Invalid page or page size: pages and page sizes start at 1.");
            }

            numberOfPages = (ordered.Count + pageSize - 1) / pageSize;
            return ordered.Skip((page - 1) * pageSize).Take(pageSize).ToArray();
        }

        internal static bool IsDescending(string orderDirection)
        {
            return string.Equals(orderDirection, "desc", StringComparison.OrdinalIgnoreCase);
        }

        private static AccountData GetAccount(AuthenticationDetails auth)
        {
            var apiKeyDetails = auth as ApiKeyAuthenticationDetails;
            string apiKey = apiKeyDetails == null ? null : apiKeyDetails.ApiKey;
            if (string.IsNullOrEmpty(apiKey))
            {
                throw Error(InvalidApiKeyCode, "Invalid API Key");
            }

            AccountData account;
            if (!Accounts.TryGetValue(apiKey, out account))
            {
                // In this stub an API key is accepted only when it equals the config file's
                // setting, and the new account starts with just the configured client and list.
                // With createsend_dotnet, the hosted service decides which keys, clients and lists
                // exist.
                if (apiKey != ConfigurationManager.AppSettings[ApiKeySetting])
                {
                    throw Error(InvalidApiKeyCode, "Invalid API Key");
                }

                account = new AccountData();
                string clientId = ConfigurationManager.AppSettings[ClientIdSetting];
                if (!string.IsNullOrEmpty(clientId))
                {
                    account.Clients.Add(clientId);
                    string listId = ConfigurationManager.AppSettings[DefaultListSetting];
                    if (!string.IsNullOrEmpty(listId))
                    {
                        account.Lists.Add(listId, new ListData(listId, clientId));
                    }
                }

                Accounts.Add(apiKey, account);
            }

            return account;
        }
    }

    internal enum SubscriberState
    {
        Active,
        Unsubscribed
    }

    internal class AccountData
    {
        public readonly HashSet<string> Clients = new HashSet<string>(StringComparer.Ordinal);
        public readonly Dictionary<string, ListData> Lists = new Dictionary<string, ListData>(StringComparer.Ordinal);
        public readonly Dictionary<string, SegmentData> Segments = new Dictionary<string, SegmentData>(StringComparer.Ordinal);
        public readonly Dictionary<string, CampaignData> Campaigns = new Dictionary<string, CampaignData>(StringComparer.Ordinal);

        public string CheckClient(string clientId)
        {
            if (clientId == null || !Clients.Contains(clientId))
            {
                throw CreatesendStore.Error(CreatesendStore.InvalidClientCode, "Invalid ClientID");
            }

            return clientId;
        }

        public ListData GetList(string listId)
        {
            ListData list;
            if (listId == null || !Lists.TryGetValue(listId, out list))
            {
                throw CreatesendStore.Error(CreatesendStore.InvalidListCode, "Invalid ListID");
            }

            return list;
        }

        public SegmentData GetSegment(string segmentId)
        {
            SegmentData segment;
            if (segmentId == null || !Segments.TryGetValue(segmentId, out segment))
            {
                throw CreatesendStore.Error(CreatesendStore.InvalidSegmentCode, "Invalid SegmentID");
            }

            return segment;
        }

        /// <summary>
        /// The campaign, sent first if its send time has come.
        /// </summary>
        public CampaignData GetCampaign(string campaignId)
        {
            CampaignData campaign;
            if (campaignId == null || !Campaigns.TryGetValue(campaignId, out campaign))
            {
                throw CreatesendStore.Error(CreatesendStore.InvalidCampaignCode, "Invalid CampaignID");
            }

            SendIfDue(campaign);
            return campaign;
        }

        /// <summary>
        /// A scheduled campaign whose send time has come is sent: its recipients are fixed as the
        /// active subscribers of its lists and of its segments at that moment, each address once.
        /// </summary>
        public void SendIfDue(CampaignData campaign)
        {
            // In this stub a scheduled campaign is sent only when it is next read and its time has
            // passed by this machine's clock, and no mail is delivered. The hosted service sends a
            // scheduled campaign at its time without being asked.
            if (campaign.ScheduledDate.HasValue && campaign.Recipients == null && campaign.ScheduledDate.Value <= DateTime.Now)
            {
                var recipients = new List<CampaignRecipient>();
                var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
                foreach (string listId in campaign.ListIds)
                {
                    ListData list;
                    if (Lists.TryGetValue(listId, out list))
                    {
                        AddRecipients(recipients, seen, list, list.Subscribers.Values);
                    }
                }

                foreach (string segmentId in campaign.SegmentIds)
                {
                    SegmentData segment;
                    ListData list;
                    if (Segments.TryGetValue(segmentId, out segment) && Lists.TryGetValue(segment.ListId, out list))
                    {
                        AddRecipients(recipients, seen, list, list.Subscribers.Values.Where(segment.Matches));
                    }
                }

                campaign.Recipients = recipients;
                campaign.SentDate = campaign.ScheduledDate.Value;
            }
        }

        private static void AddRecipients(List<CampaignRecipient> recipients, HashSet<string> seen, ListData list, IEnumerable<SubscriberData> subscribers)
        {
            foreach (SubscriberData subscriber in subscribers)
            {
                if (subscriber.State == SubscriberState.Active && seen.Add(subscriber.EmailAddress))
                {
                    recipients.Add(new CampaignRecipient { EmailAddress = subscriber.EmailAddress, ListID = list.Id });
                }
            }
        }
    }

    internal class ListData
    {
        public ListData(string id, string clientId)
        {
            Id = id;
            ClientId = clientId;
        }

        public readonly string Id;
        public readonly string ClientId;
        public readonly Dictionary<string, SubscriberData> Subscribers = new Dictionary<string, SubscriberData>(StringComparer.OrdinalIgnoreCase);
        public readonly List<ListCustomField> CustomFields = new List<ListCustomField>();

        public ListCustomField FindField(string keyOrName)
        {
            string name = CreatesendStore.FieldName(keyOrName);
            return CustomFields.FirstOrDefault(f => string.Equals(f.FieldName, name, StringComparison.OrdinalIgnoreCase));
        }

        public SubscriberData GetSubscriber(string emailAddress)
        {
            SubscriberData subscriber;
            if (emailAddress == null || !Subscribers.TryGetValue(emailAddress, out subscriber))
            {
                throw CreatesendStore.Error(CreatesendStore.SubscriberNotInListCode, "Subscriber not in list");
            }

            return subscriber;
        }

        /// <summary>
        /// Writes custom field values: each key given replaces the subscriber's values of that
        /// field; a key given several times holds several selections (multi-select fields), an
        /// empty or null value clears the field. Fields not named keep their values.
        /// </summary>
        public void WriteCustomFields(SubscriberData subscriber, IEnumerable<SubscriberCustomField> fields)
        {
            if (fields == null)
            {
                return;
            }

            foreach (var group in fields.Where(f => f != null).GroupBy(f => CreatesendStore.FieldName(f.Key), StringComparer.OrdinalIgnoreCase))
            {
                if (group.Key.Length == 0)
                {
                    continue;
                }

                List<string> values = group.Select(f => f.Value).Where(v => !string.IsNullOrEmpty(v)).Distinct(StringComparer.Ordinal).ToList();
                ListCustomField definition = FindField(group.Key);
                bool multiSelect = definition != null && definition.DataType == CustomFieldDataType.MultiSelectMany;
                if (!multiSelect && values.Count > 1)
                {
                    // A single-valued field keeps the last value given.
                    values = new List<string> { values[values.Count - 1] };
                }

                if (values.Count == 0)
                {
                    subscriber.CustomFields.Remove(group.Key);
                }
                else
                {
                    subscriber.CustomFields[group.Key] = values;
                }
            }
        }
    }

    internal class SubscriberData
    {
        public string EmailAddress;
        public string Name;
        public SubscriberState State;

        /// <summary>
        /// When the subscriber joined the list, or when it last changed state.
        /// </summary>
        public DateTime StateDate;

        public readonly Dictionary<string, List<string>> CustomFields = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        public void ChangeState(SubscriberState state)
        {
            if (State != state)
            {
                State = state;
                StateDate = DateTime.Now;
            }
        }
    }

    internal class SegmentData
    {
        private const string EqualsOperator = "EQUALS ";

        public string Id;
        public string ListId;
        public string Title;

        /// <summary>
        /// Every group must hold; in a group, one rule is enough.
        /// </summary>
        public readonly List<List<Rule>> RuleGroups = new List<List<Rule>>();

        /// <summary>
        /// Checks a rule group against the list and keeps a copy of it. A rule names a custom field
        /// of the list, or EmailAddress or Name, and its clause is "EQUALS value".
        /// </summary>
        public static List<Rule> CheckRuleGroup(ListData list, SegmentRuleGroup group)
        {
            if (group == null || group.Rules == null || group.Rules.Count == 0)
            {
                throw CreatesendStore.Error(CreatesendStore.InvalidSegmentRuleCode, "Invalid segment rules: a rule group needs at least one rule.");
            }

            var rules = new List<Rule>();
            foreach (Rule rule in group.Rules)
            {
                if (rule == null || string.IsNullOrEmpty(rule.RuleType)
                    || (!IsBuiltInRuleType(rule.RuleType) && list.FindField(rule.RuleType) == null))
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidSegmentRuleCode, "Invalid segment rules: unknown rule type '" + (rule == null ? null : rule.RuleType) + "'.");
                }

                if (rule.Clause == null || !rule.Clause.StartsWith(EqualsOperator, StringComparison.Ordinal))
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidSegmentRuleCode, "Invalid segment rules: unsupported clause '" + (rule.Clause) + "'.");
                }

                rules.Add(new Rule { RuleType = rule.RuleType, Clause = rule.Clause });
            }

            return rules;
        }

        public bool Matches(SubscriberData subscriber)
        {
            return RuleGroups.Count > 0 && RuleGroups.All(group => group.Any(rule => Matches(rule, subscriber)));
        }

        private static bool Matches(Rule rule, SubscriberData subscriber)
        {
            string wanted = rule.Clause.Substring(EqualsOperator.Length);
            IEnumerable<string> values;
            if (string.Equals(rule.RuleType, "EmailAddress", StringComparison.OrdinalIgnoreCase))
            {
                values = new[] { subscriber.EmailAddress };
            }
            else if (string.Equals(rule.RuleType, "Name", StringComparison.OrdinalIgnoreCase))
            {
                values = new[] { subscriber.Name };
            }
            else
            {
                List<string> fieldValues;
                values = subscriber.CustomFields.TryGetValue(CreatesendStore.FieldName(rule.RuleType), out fieldValues) ? fieldValues : new List<string>();
            }

            return values.Any(v => string.Equals(v, wanted, StringComparison.OrdinalIgnoreCase));
        }

        private static bool IsBuiltInRuleType(string ruleType)
        {
            return string.Equals(ruleType, "EmailAddress", StringComparison.OrdinalIgnoreCase)
                || string.Equals(ruleType, "Name", StringComparison.OrdinalIgnoreCase);
        }
    }

    internal class CampaignData
    {
        public string Id;
        public string ClientId;
        public string Name;
        public string Subject;
        public string FromName;
        public string FromEmail;
        public string ReplyTo;
        public string HtmlContent;
        public string TextContent;
        public List<string> ListIds;
        public List<string> SegmentIds;
        public DateTime Created;

        /// <summary>
        /// When the campaign is to be sent; null while it is a draft.
        /// </summary>
        public DateTime? ScheduledDate;
        public string ConfirmationEmail;

        /// <summary>
        /// Fixed when the campaign is sent; null before.
        /// </summary>
        public List<CampaignRecipient> Recipients;
        public DateTime? SentDate;

        public bool IsDraft
        {
            get { return !ScheduledDate.HasValue; }
        }

        public bool IsSent
        {
            get { return Recipients != null; }
        }
    }
}
