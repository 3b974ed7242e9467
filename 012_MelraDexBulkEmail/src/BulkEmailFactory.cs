/*
 * Builds the provider for the chosen EmailProvider by loading that provider's assembly at run time
 * and calling its constructor that takes a NameValueCollection, passing the caller's parameters
 * straight through. Callers then take the campaign, schedule, list and statistic managers from the
 * returned IBulkEmailProvider.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using MelraDex.BulkEmail.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.BulkEmail
{
    public static class BulkEmailFactory
    {
        public static IBulkEmailProvider GetProvider(EmailProvider emailProvider, NameValueCollection parameters)
        {
            // Stays null for any enum value other than the two handled cases, so the caller
            // receives null.
            IBulkEmailProvider provider = null;

            switch(emailProvider)
            {
                case EmailProvider.MailChimp:
                    // If the type or constructor is not found, GetType or GetConstructor returns
                    // null and the chained call throws NullReferenceException.
                    provider = (IBulkEmailProvider)Assembly.Load("MelraDex.BulkEmail.MailChimp").GetType("MelraDex.BulkEmail.MailChimp.Implementation.MailChimpProvider").GetConstructor(new Type[] { typeof(NameValueCollection) }).Invoke(new object[] { parameters });
                    break;
                case EmailProvider.CampaignMonitor:
                    provider = (IBulkEmailProvider)Assembly.Load("MelraDex.BulkEmail.CampaignMonitor").GetType("MelraDex.BulkEmail.CampaignMonitor.Implementation.CampaignMonitorProvider").GetConstructor(new Type[] { typeof(NameValueCollection) }).Invoke(new object[] { parameters });
                    break;
            }

            return provider;
        }

    }
}
