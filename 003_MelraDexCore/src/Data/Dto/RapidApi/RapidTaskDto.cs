using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.RapidApi
{
    /// <summary>
    /// Transfer shape of one task of an import job, with its timing, error state, report path and
    /// the record counts the task reports. Which counts are filled depends on the task type (see
    /// Transformer).
    /// </summary>
    public class RapidTaskDto
    {
        /// <summary>
        /// Gets or sets the ID of the rapid task.
        /// </summary>
        public int RapidTaskId { get; set; }

        /// <summary>
        /// Gets or sets the ID of the rapid job the task belongs to.
        /// </summary>
        public int RapidJobId { get; set; }

        /// <summary>
        /// Gets or sets the type of the task.
        /// </summary>
        public RapidTaskType TaskType { get; set; }

        /// <summary>
        /// Gets or sets the status of the task.
        /// </summary>
        public RapidStatus Status { get; set; }

        /// <summary>
        /// Gets or sets the start time of the task.
        /// </summary>
        public DateTime? StartTime { get; set; }

        /// <summary>
        /// Gets or sets the end time of the task.
        /// </summary>
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Gets or sets the duration of the task.
        /// </summary>
        public double? Duration { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the task encountered an error.
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// Gets or sets the error message of the task.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Gets or sets the path of the report the task produced.
        /// </summary>
        public string ReportPath { get; set; }

        /// <summary>
        /// Gets or sets the number of inserted records.
        /// </summary>
        public int InsertedRecords { get; set; }

        /// <summary>
        /// Gets or sets the number of updated records.
        /// </summary>
        public int UpdatedRecords { get; set; }

        /// <summary>
        /// Gets or sets the number of deleted records.
        /// </summary>
        public int DeletedRecords { get; set; }

        /// <summary>
        /// Gets or sets the number of records in error.
        /// </summary>
        public int ErrorRecords { get; set; }

        /// <summary>
        /// Gets or sets the number of re-enabled products.
        /// </summary>
        public int ReEnabledProductCount { get; set; }

        /// <summary>
        /// Gets or sets the number of products ignored in rapid.
        /// </summary>
        public int IgnoredInRapidProductCount { get; set; }

        /// <summary>
        /// Gets or sets the number of unchanged products.
        /// </summary>
        public int UnchangedProductCount { get; set; }

        /// <summary>
        /// Gets or sets the number of products with ignored search options.
        /// </summary>
        public int IgnoredSearchOptionProductCount { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the task is enabled.
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the creation date of the task.
        /// </summary>
        public DateTime? Created { get; set; }

        /// <summary>
        /// Gets or sets the last modified date of the task.
        /// </summary>
        public DateTime? Modified { get; set; }
    }
}
