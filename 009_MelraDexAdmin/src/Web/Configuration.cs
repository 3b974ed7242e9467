using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using MelraDex.Core.Data.Entities;
using MelraDex.Core;

namespace MelraDex.Admin.Web
{
    public static class Configuration
    {
        /// <summary>
        /// Reads comma-separated LeadStatus names from the DeployStatuses app setting. A name that
        /// fails to parse, including an empty one from ",,", is logged and skipped.
        /// </summary>
        public static LeadStatus[] GetDeployableLeadStatuses()
        {
            List<LeadStatus> leadStatuses = new List<LeadStatus>();
            string statuses = ConfigurationManager.AppSettings["DeployStatuses"];

            // check whether some specific lead statuses are defined for deployment, if not use default.
            if (!string.IsNullOrEmpty(statuses))
            {
                foreach (string status in statuses.Split(",".ToCharArray()))
                {
                    try
                    {
                        // check whether the status is a valid lead status.
                        LeadStatus leadStatus = (LeadStatus)Enum.Parse(typeof(LeadStatus), status);

                        leadStatuses.Add(leadStatus);
                    }
                    catch (ArgumentException ex)
                    {
                        Log.Error(ex, "Invalid lead deployment statys");
                    }
                }
            }

            // add a default lead status for deployment.
            if (leadStatuses.Count == 0)
            {
                leadStatuses.Add(LeadStatus.Presented);
            }

            return leadStatuses.ToArray();
        }
    }
}
