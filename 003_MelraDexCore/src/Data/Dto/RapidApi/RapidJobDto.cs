using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.RapidApi
{
    /// <summary>
    /// Transfer shape of one import job as the service reports it, with its tasks and outcome.
    /// Status and State are separate enums, so both must be set when reporting job progress.
    /// IsError and IsWarning are plain flags next to their messages; nothing here ties a flag to
    /// its message, so callers setting a flag should set the message too. RapidTasks may be null
    /// when no tasks were loaded. Emails is one string; any separator is decided where it is read.
    /// </summary>
    public class RapidJobDto
    {
        /// <summary>
        /// Gets or sets the ID of the rapid job.
        /// </summary>
        public int RapidJobId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the vendor associated with the rapid job.
        /// </summary>
        public int VendorId { get; set; }

        /// <summary>
        /// Gets or sets the status of the rapid job.
        /// </summary>
        public RapidStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the state of the rapid job.
        /// </summary>
        public RapidState State { get; set; }

        /// <summary>
        /// Gets or sets the name of the data file associated with the rapid job.
        /// </summary>
        public string DataFileName { get; set; }

        /// <summary>
        /// Gets or sets the name of the rule file associated with the rapid job.
        /// </summary>
        public string RuleFile { get; set; }

        /// <summary>
        /// Gets or sets the order of the rapid job.
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// Gets or sets the email addresses associated with the rapid job.
        /// </summary>
        public string Emails { get; set; }

        /// <summary>
        /// Gets or sets the list of rapid tasks associated with the rapid job.
        /// </summary>
        public List<RapidTaskDto> RapidTasks { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rapid job encountered an error.
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// Gets or sets the error message associated with the rapid job.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the name of the vendor associated with the rapid job.
        /// </summary>
        public string VendorName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rapid job is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the rapid job.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the last modified date of the rapid job.
        /// </summary>
        public DateTime? Modified { get; set; }

        /// <summary>
        /// Gets or sets the ID of the site associated with the rapid job.
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Gets or sets the URL of the site associated with the rapid job.
        /// </summary>
        public string SiteUrl { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the rapid job encountered a warning.
        /// </summary>
        public bool IsWarning { get; set; }

        /// <summary>
        /// Gets or sets the warning message associated with the rapid job.
        /// </summary>
        public string WarningMessage { get; set; }
    }
}
