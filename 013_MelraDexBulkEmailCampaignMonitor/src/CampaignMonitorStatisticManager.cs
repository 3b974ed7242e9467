/*
 * Reads per-campaign statistics from Campaign Monitor through the createsend_dotnet Campaign class
 * and turns them into the bulk-email collection types. Each list method first asks for page 1 only
 * to learn NumberOfPages, then fetches every page from 1 again sorted by email and gathers the
 * results, collapsing repeated addresses with a HashSet or a key check. Every method authenticates
 * with CampaignMonitorAuth from the base class and rethrows a CreatesendException as a
 * BulkEmailException carrying the API's error message and code 1. The fields are only read, so the
 * methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Mail;
using createsend_dotnet;
using MelraDex.BulkEmail;
using MelraDex.BulkEmail.Interfaces;
using AuthenticationDetails = createsend_dotnet.AuthenticationDetails;

namespace MelraDex.BulkEmail.CampaignMonitor.Implementation
{
	public class CampaignMonitorStatisticManager : BaseCampaignMonitor, IStatisticManager
	{
		/// <summary>
		/// Used only for the first request that learns the page count; the loops then number pages
		/// themselves starting at 1.
		/// </summary>
		private const int PageNumber = 1;
		/// <summary>
		/// Every method makes one more request than there are pages, because page 1 is fetched
		/// twice; if the API reports 3 pages, 4 requests are made.
		/// </summary>
		private const int PageSize = 100;
		/// <summary>
		/// Date ordering is used only in that first request; the page loops sort by email instead,
		/// and the page count is read before the loop starts.
		/// </summary>
		private const string OrderByDate = "date";
		private const string OrderByEmail = "email";
		private const string OrderDirection = "asc";
		/// <summary>
		/// Passed as the date filter to the clicks, opens, bounces and unsubscribes calls;
		/// GetCampaignRecipients takes no date.
		/// </summary>
		private DateTime _startDate = new DateTime(1999, 12, 31);

		public CampaignMonitorStatisticManager(CampaignMonitorProviderContext providerContext) : base(providerContext)
		{
		}

		/// <summary>
		/// Returns one entry per click record and does not deduplicate, so an address that clicked
		/// twice appears twice; contrast GetCampaignClicks, which returns unique addresses.
		/// </summary>
		public CampaignUrlClicksCollection GetCampaignClickDetails(string campaignId)
		{
			try
			{
				var urlClicks = new CampaignUrlClicksCollection();
				Campaign campaign = new Campaign(CampaignMonitorAuth, campaignId);
				createsend_dotnet.PagedResult<CampaignClickDetail> clicks = campaign.Clicks(_startDate, PageNumber, PageSize, OrderByDate, OrderDirection);
				// When the API reports zero pages the loop does not run and an empty collection is
				// returned.
				int pageCount = clicks.NumberOfPages;

				for (int pageIndex = 1; pageIndex <= pageCount; ++pageIndex)
				{
					clicks = campaign.Clicks(_startDate, pageIndex, PageSize, OrderByEmail, OrderDirection);
					foreach (CampaignClickDetail click in clicks.Results)
					{
						Uri uri;
						// TryCreate keeps a relative or malformed URL from throwing; such clicks
						// are dropped without notice.
						if (Uri.TryCreate(click.URL, UriKind.Absolute, out uri))
						{
							var campaignUrlClicks = new CampaignUrlClicks();
							campaignUrlClicks.Email = click.EmailAddress;
							campaignUrlClicks.TrackedUrl = uri;
							urlClicks.Add(campaignUrlClicks);
						}
					}

				}

				return urlClicks;
			}
			catch (CreatesendException ex)
			{
				// The message comes from the ErrorResult that the createsend exception holds in
				// its Data under the "ErrorResult" key.
				ErrorResult errorResults = (ErrorResult)ex.Data["ErrorResult"];
				throw new BulkEmailException("Campaign Monitor error " + errorResults.Message, 1);
			}
		}

		/// <summary>
		/// Returns each unsubscribed address once, however many unsubscribe records it has.
		/// </summary>
		public StringCollection GetCampaignUnsubscribes(string campaignId)
		{
			try
			{
				Campaign campaign = new Campaign(CampaignMonitorAuth, campaignId);
				PagedResult<CampaignUnsubscribeDetail> unsubscribes = campaign.Unsubscribes(_startDate, PageNumber, PageSize, OrderByDate, OrderDirection);
				int pageCount = unsubscribes.NumberOfPages;
				StringCollection recipients = new StringCollection();
				// The set removes duplicates; the copy into the StringCollection follows HashSet
				// enumeration order, which is not guaranteed to match the email order of the
				// pages.
				HashSet<string> set = new HashSet<string>();

				for (int pageIndex = 1; pageIndex <= pageCount; ++pageIndex)
				{
					unsubscribes = campaign.Unsubscribes(_startDate, pageIndex, PageSize, OrderByEmail, OrderDirection);
					foreach (var recipient in unsubscribes.Results)
					{
						string to = recipient.EmailAddress;
						set.Add(to);
					}
				}

				foreach (string address in set)
				{
					recipients.Add(address);
				}

				return recipients;
			}
			catch (CreatesendException ex)
			{
				ErrorResult errorResults = (ErrorResult)ex.Data["ErrorResult"];
				throw new BulkEmailException("Campaign Monitor error " + errorResults.Message, 1);
			}
		}

		/// <summary>
		/// Maps each soft-bounced address to a bounce reason; results arrive sorted by email, and
		/// only the first reason seen for an address is kept.
		/// </summary>
		public Dictionary<string, string> GetCampaignSoftBounces(string campaignId)
		{
			try
			{
				Campaign campaign = new Campaign(CampaignMonitorAuth, campaignId);
				PagedResult<CampaignBounceDetail> bounces = campaign.Bounces(_startDate, PageNumber, PageSize, OrderByDate, OrderDirection);
				int pageCount = bounces.NumberOfPages;
				Dictionary<string, string> recipients = new Dictionary<string, string>();

				for (int pageIndex = 1; pageIndex <= pageCount; ++pageIndex)
				{
					bounces = campaign.Bounces(_startDate, pageIndex, PageSize, OrderByEmail, OrderDirection);
					foreach (var recipient in bounces.Results)
					{
						// The comparison with "Soft" is exact and case-sensitive; any other
						// BounceType, including "Hard", is skipped here.
						if (recipient.BounceType == "Soft")
						{
							string to = recipient.EmailAddress;
							// Without this check, Dictionary.Add would throw on a second bounce
							// for the same address.
							if (!recipients.ContainsKey(to))
							{
								recipients.Add(to, recipient.Reason);
							}
						}
					}
				}

				return recipients;
			}
			catch (CreatesendException ex)
			{
				ErrorResult errorResults = (ErrorResult)ex.Data["ErrorResult"];
				throw new BulkEmailException("Campaign Monitor error " + errorResults.Message, 1);
			}
		}

		/// <summary>
		/// Same paging as the soft-bounce method, but it keeps only "Hard" records and returns
		/// addresses without reasons.
		/// </summary>
		public StringCollection GetCampaignHardBounces(string campaignId)
		{
			try
			{
				Campaign campaign = new Campaign(CampaignMonitorAuth, campaignId);
				PagedResult<CampaignBounceDetail> bounces = campaign.Bounces(_startDate, PageNumber, PageSize, OrderByDate, OrderDirection);
				int pageCount = bounces.NumberOfPages;
				StringCollection recipients = new StringCollection();
				HashSet<string> set = new HashSet<string>();

				for (int pageIndex = 1; pageIndex <= pageCount; ++pageIndex)
				{
					bounces = campaign.Bounces(_startDate, pageIndex, PageSize, OrderByEmail, OrderDirection);
					foreach (var recipient in bounces.Results)
					{
						if (recipient.BounceType == "Hard")
						{
							string to = recipient.EmailAddress;
							set.Add(to);
						}
					}
				}

				foreach (string address in set)
				{
					recipients.Add(address);
				}

				return recipients;
			}
			catch (CreatesendException ex)
			{
				ErrorResult errorResults = (ErrorResult)ex.Data["ErrorResult"];
				throw new BulkEmailException("Campaign Monitor error " + errorResults.Message, 1);
			}
		}

		/// <summary>
		/// Returns unique addresses that opened the campaign, not a count of opens.
		/// </summary>
		public StringCollection GetCampaignOpens(string campaignId)
		{
			try
			{
				Campaign campaign = new Campaign(CampaignMonitorAuth, campaignId);
				PagedResult<CampaignOpenDetail> opens = campaign.Opens(_startDate, PageNumber, PageSize, OrderByDate, OrderDirection);
				int pageCount = opens.NumberOfPages;
				StringCollection recipients = new StringCollection();
				HashSet<string> set = new HashSet<string>();

				for (int pageIndex = 1; pageIndex <= pageCount; ++pageIndex)
				{
					opens = campaign.Opens(_startDate, pageIndex, PageSize, OrderByEmail, OrderDirection);
					foreach (var recipient in opens.Results)
					{
						string to = recipient.EmailAddress;
						set.Add(to);
					}
				}

				foreach (string address in set)
				{
					recipients.Add(address);
				}

				return recipients;
			}
			catch (CreatesendException ex)
			{
				ErrorResult errorResults = (ErrorResult)ex.Data["ErrorResult"];
				throw new BulkEmailException("Campaign Monitor error " + errorResults.Message, 1);
			}
		}

		/// <summary>
		/// Unlike GetCampaignClickDetails, keeps no URL and lists each clicking address once.
		/// </summary>
		public StringCollection GetCampaignClicks(string campaignId)
		{
			try
			{
				Campaign campaign = new Campaign(CampaignMonitorAuth, campaignId);
				PagedResult<CampaignClickDetail> clicks = campaign.Clicks(_startDate, PageNumber, PageSize, OrderByDate, OrderDirection);
				int pageCount = clicks.NumberOfPages;
				StringCollection recipients = new StringCollection();
				HashSet<string> set = new HashSet<string>();

				for (int pageIndex = 1; pageIndex <= pageCount; ++pageIndex)
				{
					clicks = campaign.Clicks(_startDate, pageIndex, PageSize, OrderByEmail, OrderDirection);
					foreach (var recipient in clicks.Results)
					{
						string to = recipient.EmailAddress;
						set.Add(to);
					}
				}

				foreach (string address in set)
				{
					recipients.Add(address);
				}

				return recipients;
			}
			catch (CreatesendException ex)
			{
				ErrorResult errorResults = (ErrorResult)ex.Data["ErrorResult"];
				throw new BulkEmailException("Campaign Monitor error " + errorResults.Message, 1);
			}
		}

		/// <summary>
		/// Recipients has no date parameter, and the first request sorts by email as well; the
		/// variable named opens holds recipient pages.
		/// </summary>
		public StringCollection GetCampaignRecipients(string campaignId)
		{
			try
			{
				Campaign campaign = new Campaign(CampaignMonitorAuth, campaignId);
				PagedResult<CampaignRecipient> opens = campaign.Recipients(PageNumber, PageSize, OrderByEmail, OrderDirection);
				int pageCount = opens.NumberOfPages;
				StringCollection recipients = new StringCollection();
				HashSet<string> set = new HashSet<string>();

				for (int pageIndex = 1; pageIndex <= pageCount; ++pageIndex)
				{
					opens = campaign.Recipients(pageIndex, PageSize, OrderByEmail, OrderDirection);
					foreach (var recipient in opens.Results)
					{
						string to = recipient.EmailAddress;
						set.Add(to);
					}
				}

				foreach (string address in set)
				{
					recipients.Add(address);
				}

				return recipients;
			}
			catch (CreatesendException ex)
			{
				ErrorResult errorResults = (ErrorResult)ex.Data["ErrorResult"];
				throw new BulkEmailException("Campaign Monitor error " + errorResults.Message, 1);
			}
		}

		/// <summary>
		/// A single Summary request replaces paging; the value is the summary's TotalOpened as
		/// reported by the API, so it need not equal the number of addresses from GetCampaignOpens.
		/// </summary>
		public int GetCampaignTotalOpens(string campaignId)
		{
			try
			{
				Campaign campaign = new Campaign(CampaignMonitorAuth, campaignId);
				CampaignSummary opens = campaign.Summary();
				return opens.TotalOpened;
			}
			catch (CreatesendException ex)
			{
				ErrorResult errorResults = (ErrorResult)ex.Data["ErrorResult"];
				throw new BulkEmailException("Campaign Monitor error " + errorResults.Message, 1);
			}

		}


	}
}
