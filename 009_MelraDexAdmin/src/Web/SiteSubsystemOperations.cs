/*
 * Records, for one site id, which admin operations are allowed in each subsystem, as a dictionary
 * from subsystem to operation list; AdminContext builds these from user roles and queries them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Admin.Web
{
    public class SiteSubsystemOperations
    {
        private Dictionary<AdminSubsystem, AdminOperationCollection> _allowedSubsystemOperations;

        /// <summary>
        /// AdminContext uses 0 for roles that are not tied to a site.
        /// </summary>
        public int SiteId { get; set; }

        public Dictionary<AdminSubsystem, AdminOperationCollection> AllowedSubsystemOperations
        {
            get
            {
                return _allowedSubsystemOperations;
            }
        }


        public SiteSubsystemOperations(int siteId)
        {
            SiteId = siteId;
            _allowedSubsystemOperations = new Dictionary<AdminSubsystem, AdminOperationCollection>();
        }

        /// <summary>
        /// Creates the subsystem's list on first use and ignores repeats, so adding the same pair
        /// twice leaves a single entry.
        /// </summary>
        public void AddAllowedSubsystemOperation(AdminSubsystem subsystem, AdminOperation operation)
        {
            if (!_allowedSubsystemOperations.Keys.Contains(subsystem))
            {
                _allowedSubsystemOperations.Add(subsystem, new AdminOperationCollection());
            }

            if (!_allowedSubsystemOperations[subsystem].Contains(operation))
            {
                _allowedSubsystemOperations[subsystem].Add(operation);
            }
        }
    }
}
