// Stand-in for createsend_dotnet (Campaign Monitor's client; the service is hosted and can't be had):
// the subscribers of one list, kept in memory, written from this project's calls. See README, "stubs/".
using System;
using System.Collections.Generic;

namespace createsend_dotnet
{
    /// <summary>
    /// Adds, updates, imports and unsubscribes the subscribers of one list.
    /// </summary>
    public class Subscriber
    {
        private readonly AuthenticationDetails _auth;

        public Subscriber(AuthenticationDetails auth, string listID)
        {
            _auth = auth;
            ListID = listID;
        }

        public string ListID { get; set; }

        /// <summary>
        /// Adds the address to the list, or updates it when it is there already. An unsubscribed
        /// address becomes active again only when resubscribe is true. A null name keeps the stored
        /// name. Returns the address.
        /// </summary>
        public string Add(string emailAddress, string name, List<SubscriberCustomField> customFields, bool resubscribe, ConsentToTrack consentToTrack)
        {
            return CreatesendStore.Run(_auth, account =>
            {
                ListData list = account.GetList(ListID);
                CheckEmail(emailAddress);
                SubscriberData subscriber;
                if (list.Subscribers.TryGetValue(emailAddress, out subscriber))
                {
                    if (resubscribe)
                    {
                        subscriber.ChangeState(SubscriberState.Active);
                    }
                }
                else
                {
                    subscriber = NewSubscriber(list, emailAddress);
                }

                if (name != null)
                {
                    subscriber.Name = name;
                }

                list.WriteCustomFields(subscriber, customFields);
                return subscriber.EmailAddress;
            });
        }

        /// <summary>
        /// Changes the address, name and custom fields of a subscriber already in the list; with
        /// resubscribe true an unsubscribed one becomes active again.
        /// </summary>
        public void Update(string emailAddress, string newEmailAddress, string name, List<SubscriberCustomField> customFields, bool resubscribe, ConsentToTrack consentToTrack)
        {
            CreatesendStore.Run(_auth, account =>
            {
                ListData list = account.GetList(ListID);
                SubscriberData subscriber = list.GetSubscriber(emailAddress);
                CheckEmail(newEmailAddress);
                if (!string.Equals(emailAddress, newEmailAddress, StringComparison.OrdinalIgnoreCase))
                {
                    if (list.Subscribers.ContainsKey(newEmailAddress))
                    {
                        throw CreatesendStore.Error(CreatesendStore.InvalidEmailCode, "The address " + newEmailAddress + " is already in the list.");
                    }

                    list.Subscribers.Remove(emailAddress);
                    list.Subscribers.Add(newEmailAddress, subscriber);
                }

                subscriber.EmailAddress = newEmailAddress;
                if (name != null)
                {
                    subscriber.Name = name;
                }

                list.WriteCustomFields(subscriber, customFields);
                if (resubscribe)
                {
                    subscriber.ChangeState(SubscriberState.Active);
                }
            });
        }

        /// <summary>
        /// Marks the address unsubscribed; an address not yet in the list is recorded as
        /// unsubscribed, so that it is never mailed.
        /// </summary>
        public void Unsubscribe(string emailAddress)
        {
            CreatesendStore.Run(_auth, account =>
            {
                ListData list = account.GetList(ListID);
                CheckEmail(emailAddress);
                SubscriberData subscriber;
                if (!list.Subscribers.TryGetValue(emailAddress, out subscriber))
                {
                    subscriber = NewSubscriber(list, emailAddress);
                }

                subscriber.ChangeState(SubscriberState.Unsubscribed);
            });
        }

        /// <summary>
        /// Adds or updates many subscribers at once. Addresses already in the list count as
        /// existing (unsubscribed ones become active again only when resubscribe is true), others
        /// as new; an address given twice is imported once and listed as a duplicate. Invalid
        /// addresses are not imported: when there are any, the valid ones are still imported and a
        /// <see cref="CreatesendException"/> is thrown whose ErrorResult&lt;BulkImportResults&gt;
        /// lists each failed address.
        /// </summary>
        public BulkImportResults Import(List<SubscriberDetail> subscribers, bool resubscribe)
        {
            return CreatesendStore.Run(_auth, account =>
            {
                ListData list = account.GetList(ListID);
                var results = new BulkImportResults
                {
                    DuplicateEmailsInSubmission = new List<string>(),
                    FailureDetails = new List<ImportResult>()
                };
                var submitted = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

                foreach (SubscriberDetail detail in subscribers)
                {
                    string address = detail == null ? null : detail.EmailAddress;
                    if (address != null && !submitted.Add(address))
                    {
                        results.DuplicateEmailsInSubmission.Add(address);
                        continue;
                    }

                    if (!CreatesendStore.IsValidEmail(address))
                    {
                        results.FailureDetails.Add(new ImportResult { EmailAddress = address, Code = CreatesendStore.InvalidEmailCode, Message = "Invalid Email Address" });
                        continue;
                    }

                    SubscriberData subscriber;
                    if (list.Subscribers.TryGetValue(address, out subscriber))
                    {
                        results.TotalExistingSubscribers++;
                        if (resubscribe)
                        {
                            subscriber.ChangeState(SubscriberState.Active);
                        }
                    }
                    else
                    {
                        subscriber = NewSubscriber(list, address);
                        results.TotalNewSubscribers++;
                    }

                    if (detail.Name != null)
                    {
                        subscriber.Name = detail.Name;
                    }

                    list.WriteCustomFields(subscriber, detail.CustomFields);
                }

                results.TotalUniqueEmailsSubmitted = submitted.Count;
                if (results.FailureDetails.Count > 0)
                {
                    throw new CreatesendException(new ErrorResult<BulkImportResults>
                    {
                        Code = CreatesendStore.SomeSubscribersFailedCode,
                        Message = "Subscriber Import - Some Subscribers Failed",
                        ResultData = results
                    });
                }

                return results;
            });
        }

        private static void CheckEmail(string emailAddress)
        {
            if (!CreatesendStore.IsValidEmail(emailAddress))
            {
                throw CreatesendStore.Error(CreatesendStore.InvalidEmailCode, "Invalid Email Address");
            }
        }

        private static SubscriberData NewSubscriber(ListData list, string emailAddress)
        {
            var subscriber = new SubscriberData
            {
                EmailAddress = emailAddress,
                State = SubscriberState.Active,
                StateDate = DateTime.Now
            };
            list.Subscribers.Add(emailAddress, subscriber);
            return subscriber;
        }
    }
}
