// Stand-in for createsend_dotnet (Campaign Monitor's client; the service is hosted and can't be had):
// a subscriber list's custom fields, segments and unsubscribes, kept in memory, written from this
// project's calls. See README, "stubs/".
using System;
using System.Collections.Generic;
using System.Linq;

namespace createsend_dotnet
{
    /// <summary>
    /// One subscriber list.
    /// </summary>
    public class List
    {
        private readonly AuthenticationDetails _auth;

        public List(AuthenticationDetails auth, string listID)
        {
            _auth = auth;
            ListID = listID;
        }

        public string ListID { get; set; }

        /// <summary>
        /// The subscribers that unsubscribed on or after fromDate, ordered by "date", "email" or
        /// "name" ("asc" or "desc"), one page of them (pages count from 1).
        /// </summary>
        public PagedCollection<SubscriberDetail> Unsubscribed(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection, bool includeTrackingPreference)
        {
            return CreatesendStore.Run(_auth, account =>
            {
                ListData list = account.GetList(ListID);
                IEnumerable<SubscriberData> unsubscribed = list.Subscribers.Values
                    .Where(s => s.State == SubscriberState.Unsubscribed && s.StateDate >= fromDate);
                return Page(Order(unsubscribed, orderField, orderDirection), page, pageSize);
            });
        }

        /// <summary>
        /// The subscribers whose mail bounced since fromDate. No mail leaves this stand-in, so no
        /// address ever bounces: the answer is an empty page (for a known list).
        /// </summary>
        public PagedCollection<SubscriberDetail> Bounced(DateTime fromDate, int page, int pageSize, string orderField, string orderDirection, bool includeTrackingPreference)
        {
            return CreatesendStore.Run(_auth, account =>
            {
                account.GetList(ListID);
                return Page(new List<SubscriberData>(), page, pageSize);
            });
        }

        /// <summary>
        /// The list's custom fields.
        /// </summary>
        public IEnumerable<ListCustomField> CustomFields()
        {
            return CreatesendStore.Run(_auth, account =>
                account.GetList(ListID).CustomFields
                    .Select(f => new ListCustomField { FieldName = f.FieldName, Key = f.Key, DataType = f.DataType, FieldOptions = new List<string>(f.FieldOptions) })
                    .ToArray());
        }

        /// <summary>
        /// Creates a custom field and returns its key ("[name]").
        /// </summary>
        public string CreateCustomField(string fieldName, CustomFieldDataType dataType, List<string> options)
        {
            return CreatesendStore.Run(_auth, account =>
            {
                ListData list = account.GetList(ListID);
                string name = fieldName == null ? string.Empty : fieldName.Trim();
                if (name.Length == 0 || name.IndexOfAny(new[] { '[', ']' }) >= 0)
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidCustomFieldCode, "Invalid custom field name");
                }

                if (list.FindField(name) != null)
                {
                    throw CreatesendStore.Error(CreatesendStore.DuplicateCustomFieldCode, "Field Key Already Exists");
                }

                var field = new ListCustomField
                {
                    FieldName = name,
                    Key = "[" + name + "]",
                    DataType = dataType,
                    FieldOptions = DistinctOptions(options ?? new List<string>())
                };
                list.CustomFields.Add(field);
                return field.Key;
            });
        }

        /// <summary>
        /// Sets the options of a multi-select custom field: added to the present ones when
        /// keepExistingOptions is true, in their place otherwise.
        /// </summary>
        public void UpdateCustomFields(string customFieldKey, List<string> options, bool keepExistingOptions)
        {
            CreatesendStore.Run(_auth, account =>
            {
                ListCustomField field = account.GetList(ListID).FindField(customFieldKey);
                if (field == null)
                {
                    throw CreatesendStore.Error(CreatesendStore.InvalidCustomFieldCode, "Invalid Custom Field Key");
                }

                var newOptions = new List<string>();
                if (keepExistingOptions)
                {
                    newOptions.AddRange(field.FieldOptions);
                }

                newOptions.AddRange(options ?? new List<string>());
                field.FieldOptions = DistinctOptions(newOptions);
            });
        }

        /// <summary>
        /// The list's segments.
        /// </summary>
        public IEnumerable<BasicSegment> Segments()
        {
            return CreatesendStore.Run(_auth, account =>
            {
                account.GetList(ListID);
                return account.Segments.Values
                    .Where(s => s.ListId == ListID)
                    .Select(s => new BasicSegment { ListID = s.ListId, SegmentID = s.Id, Title = s.Title })
                    .ToArray();
            });
        }

        private static List<string> DistinctOptions(IEnumerable<string> options)
        {
            return options.Where(o => !string.IsNullOrEmpty(o)).Distinct(StringComparer.Ordinal).ToList();
        }

        private static List<SubscriberData> Order(IEnumerable<SubscriberData> subscribers, string orderField, string orderDirection)
        {
            Func<SubscriberData, object> key;
            switch ((orderField ?? string.Empty).ToLowerInvariant())
            {
                case "email":
                    key = s => s.EmailAddress.ToLowerInvariant();
                    break;
                case "name":
                    key = s => s.Name ?? string.Empty;
                    break;
                default:
                    key = s => s.StateDate;
                    break;
            }

            return (CreatesendStore.IsDescending(orderDirection) ? subscribers.OrderByDescending(key) : subscribers.OrderBy(key)).ToList();
        }

        private static PagedCollection<SubscriberDetail> Page(List<SubscriberData> ordered, int page, int pageSize)
        {
            int numberOfPages;
            SubscriberData[] results = CreatesendStore.Page(ordered, page, pageSize, out numberOfPages);
            return new PagedCollection<SubscriberDetail>
            {
                NumberOfPages = numberOfPages,
                Results = results.Select(s => new SubscriberDetail
                {
                    EmailAddress = s.EmailAddress,
                    Name = s.Name,
                    ConsentToTrack = ConsentToTrack.Unchanged,
                    CustomFields = s.CustomFields.SelectMany(f => f.Value.Select(v => new SubscriberCustomField { Key = "[" + f.Key + "]", Value = v })).ToList()
                }).ToArray()
            };
        }
    }
}
