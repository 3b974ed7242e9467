/*
 * Sends leads to vendors as Excel attachments by email and marks the sent leads as Deployed. Each
 * Deploy overload first checks the site's deployment switch. It then groups or selects leads by
 * vendor and passes each group to ExcelLeadGenerator. It mails the resulting file with SendMail,
 * and calls UpdateLeadList only when the mail went out. The site's mail settings are loaded once
 * and cached. An optional site-level copy address, read in the constructor, is added as Bcc on
 * every mail.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using MelraDex.Core;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;
using MelraDex.Core.Services;

using MelraDex.Admin.Web;
using Configuration = MelraDex.Admin.Web.Configuration;
using File = System.IO.File;

namespace MelraDex.Admin.Util
{
	public class LeadDeploymentManager
	{		
		private const string LeadsDirectoryName = "Leads";
		private int _siteId;		
		/// <summary>
		/// Stays null when the CopyLeadsToEmailAddress parameter is missing or empty, in which case
		/// no Bcc is added.
		/// </summary>
		private string _siteLeadCopyToEmailAddress;
		private LeadDeployData _leadDeployData;
		private LeadService _leadService = ServiceFactory.CreateService<LeadService>();

		public LeadDeploymentManager(int siteId)
		{
			_siteId = siteId;
			SiteService siteService = ServiceFactory.CreateService<SiteService>();			
			SiteParameter copyToEmailAddressParameter = siteService.GetSiteParameter(_siteId, ParameterType.CopyLeadsToEmailAddress);

			if (copyToEmailAddressParameter != null && !string.IsNullOrEmpty(copyToEmailAddressParameter.ParameterValue))
			{
				_siteLeadCopyToEmailAddress = copyToEmailAddressParameter.ParameterValue;
			}
		}

		/// <summary>
		/// Loaded on first access and then cached. A null result is not cached, so it is requested
		/// again on the next access.
		/// </summary>
		public LeadDeployData SiteLeadDeployData
		{
			get
			{
				if (_leadDeployData == null)
				{
					_leadDeployData = _leadService.GetLeadDeployData(_siteId);
				}

				return _leadDeployData;
			}
		}

		/// <summary>
		/// Scheduled path: statuses come from configuration, and each vendor with leads in those
		/// statuses gets its own file and mail. A vendor whose file or mail fails keeps its leads
		/// in their current status.
		/// </summary>
		public void Deploy()
		{
			if (LeadDeploymentManager.IsLeadDeploymentEnabled(_siteId))
			{
				LeadStatus[] statuses = Configuration.GetDeployableLeadStatuses();

				List<int> vendorIds = _leadService.GetLeadVendorIds(_siteId, statuses);
				ILeadGenerator leadGenerator = new ExcelLeadGenerator();

				foreach (int vId in vendorIds)
				{
					LeadCollection leads = _leadService.GetLeads(vId, statuses);

					if (leads.Count > 0)
					{
						// Despite the variable name, this is the Leads directory beside the
						// assembly, and the generator creates the file name inside it. An empty
						// result means the directory could not be created, and that vendor is
						// skipped.
						string fileName = GetLeadSavePath();

						if (!string.IsNullOrEmpty(fileName))
						{
							string attachmentFile = leadGenerator.GenerateLead(vId, leads, fileName);

							if (!string.IsNullOrEmpty(attachmentFile) && this.SendMail(vId, attachmentFile))
							{
								_leadService.UpdateLeadList(GetLeadIdListString(leads), LeadStatus.Deployed);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Groups the given leads by VendorId. Each pass takes the vendor of the first remaining
		/// lead, gathers all leads with that vendor, sends them, and removes them. The loop ends
		/// because every pass removes at least leads[0]. Returns true if at least one vendor's mail
		/// succeeded.
		/// </summary>
		public bool Deploy(List<int> leadIdList, string fileSavePath)
		{
			bool deployResult = false;

			if (LeadDeploymentManager.IsLeadDeploymentEnabled(_siteId))
			{
				LeadCollection leads = new LeadCollection();

				foreach (int leadId in leadIdList)
				{
					Lead lead = _leadService.GetLead(leadId);
					leads.Add(lead);
				}

				ILeadGenerator leadGenerator = new ExcelLeadGenerator();

				while (leads.Count > 0)
				{
					int vendorId = leads[0].VendorId;

					LeadCollection filteredLeads = new LeadCollection();

					foreach (Lead lead in leads)
					{
						if (lead.VendorId == vendorId)
						{
							filteredLeads.Add(lead);
						}
					}

					string attachmentFile = leadGenerator.GenerateLead(vendorId, filteredLeads, fileSavePath);

					if (!string.IsNullOrEmpty(attachmentFile) && this.SendMail(vendorId, attachmentFile))
					{
						_leadService.UpdateLeadList(GetLeadIdListString(filteredLeads), LeadStatus.Deployed);
						deployResult = true;
					}

					foreach (Lead lead in filteredLeads)
					{
						leads.Remove(lead);
					}

					filteredLeads = null;
				}
			}

			return deployResult;
		}

		/// <summary>
		/// All listed leads go into one file for the given vendorId, whatever VendorId the leads
		/// carry. The method returns true only if that single mail succeeded.
		/// </summary>
		public bool Deploy(int vendorId, List<int> leadIdList, string fileSavePath)
		{
			bool deployResult = false;

			if (LeadDeploymentManager.IsLeadDeploymentEnabled(_siteId))
			{
				LeadCollection leads = new LeadCollection();

				foreach (int leadId in leadIdList)
				{
					Lead lead = _leadService.GetLead(leadId);
					leads.Add(lead);
				}

				ILeadGenerator leadGenerator = new ExcelLeadGenerator();
				string attachmentFile = leadGenerator.GenerateLead(vendorId, leads, fileSavePath);

				if (!string.IsNullOrEmpty(attachmentFile) && this.SendMail(vendorId, attachmentFile))
				{
					_leadService.UpdateLeadList(GetLeadIdListString(leads), LeadStatus.Deployed);
					deployResult = true;

				}
			}

			return deployResult;
		}
		/// <summary>
		/// Returns true only after SmtpClient.Send completes. It returns false when deploy data is
		/// missing, when no valid recipient remains, or when an SMTP, invalid-operation or
		/// null-argument exception is caught. The SMTP host, sender, subject and body all come from
		/// SiteLeadDeployData.
		/// </summary>
		private bool SendMail(int vendorId, string fileName)
		{
			bool isAttachmentSent = false;

			if (this.SiteLeadDeployData != null)
			{
				if (!string.IsNullOrEmpty(fileName))
				{
					try
					{
						using (MailMessage mail = new MailMessage())
						{
							mail.Subject = this.SiteLeadDeployData.Subject;
							mail.From = new MailAddress(this.SiteLeadDeployData.FromEmail, this.SiteLeadDeployData.FromName);
							EmailCollection emails = ServiceFactory.CreateService<ContactService>().GetEmailCollection(ContactEntityType.Vendor, vendorId);

							mail.Body = this.SiteLeadDeployData.Body;

							// With no To addresses the mail is not sent and false is returned;
							// any exception is caught below and false is returned.
							if (emails.Count == 0)
							{
								Log.Error("Lead deployment failed. No email address found for vendor : " + vendorId.ToString());
							}

							foreach (Email email in emails)
							{
								if (email != null && !string.IsNullOrEmpty(email.EmailAddress))
								{
									mail.To.Add(new MailAddress(email.EmailAddress));
								}
							}

							if (mail.To.Count == 0)
							{
								return false;
							}

							if (!string.IsNullOrEmpty(_siteLeadCopyToEmailAddress))
							{
								mail.Bcc.Add(new MailAddress(_siteLeadCopyToEmailAddress));
							}

							mail.Attachments.Add(new Attachment(fileName));
							SmtpClient smtpClient = new SmtpClient()
							{
								Host = this.SiteLeadDeployData.SmtpServer
							};

							smtpClient.Send(mail);
							isAttachmentSent = true;
						}
					}
					catch (SmtpException exception)
					{
						Log.Error(exception, "Sending lead deployment mail failed due to SMTP server error.");

					}
					catch (InvalidOperationException exception)
					{
						Log.Error(exception, "Sending lead deployment mail failed due to invalid operation.");
					}
					catch (ArgumentNullException exception)
					{
						Log.Error(exception, "Sending lead deployment mail failed due to null arguments.");
					}
					finally
					{
						// Runs on success, on the early return and on caught errors, so the
						// attachment file never outlives the call. The using block has already
						// disposed the MailMessage and its Attachment by this point, which
						// releases the file before the delete.
						File.Delete(fileName);
					}
				}
			}
			else
			{
				Log.Error("Lead deployment data is missing for the site : " + _siteId.ToString());
			}

			return isAttachmentSent;
		}

		/// <summary>
		/// Leads with ids 4, 9 and 12 give "4,9,12", and an empty collection gives "".
		/// </summary>
		private static string GetLeadIdListString(LeadCollection leads)
		{
			string leadIds = string.Empty;
			for (int i = 0; i < leads.Count; i++)
			{
				if (i != 0)
				{
					leadIds += ",";
				}

				leadIds += leads[i].Id.ToString();
			}

			return leadIds;
		}

		/// <summary>
		/// Returns the Leads folder next to the executing assembly, creating it if needed. On a
		/// creation failure it logs the error and returns the empty string.
		/// </summary>
		private static string GetLeadSavePath()
		{
			string leadDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), LeadsDirectoryName);

			if (!Directory.Exists(leadDirectory))
			{
				try
				{
					Directory.CreateDirectory(leadDirectory);
				}
				catch (IOException exception)
				{
					Log.Error(exception, "Lead save directory creation failed due to IO exception. Path : " + leadDirectory);
					leadDirectory = string.Empty;
				}
				catch (UnauthorizedAccessException exception)
				{
					Log.Error(exception, "Lead save directory creation failed due to lack of required permission. Path : " + leadDirectory);
					leadDirectory = string.Empty;
				}
				catch (ArgumentException exception)
				{
					Log.Error(exception, "Lead save directory creation failed due to invalid arguments. Path : " + leadDirectory);
					leadDirectory = string.Empty;
				}
				catch (NotSupportedException exception)
				{
					Log.Error(exception, "Lead save directory creation failed due to not supported naming convention. Path : " + leadDirectory);
					leadDirectory = string.Empty;
				}
			}

			return leadDirectory;
		}

		/// <summary>
		/// Deployment is on by default. It is off only when the VPLeadDeploymentEnabled parameter
		/// exists and its value is exactly "False", compared case-sensitively.
		/// </summary>
		private static bool IsLeadDeploymentEnabled(int siteId)
		{
			bool deployLeads = true;

			SiteService siteService = ServiceFactory.CreateService<SiteService>();
			SiteParameter parameter = siteService.GetSiteParameter(siteId, ParameterType.VPLeadDeploymentEnabled);

			if (parameter != null && parameter.ParameterValue == "False")
			{
				deployLeads = false;
			}

			return deployLeads;
		}
	}
}
