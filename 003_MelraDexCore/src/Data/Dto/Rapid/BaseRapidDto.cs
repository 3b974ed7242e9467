using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dto.Rapid
{
    /// <summary>
    /// This class is used as a base class for all Rapid DTOs (Data Transfer Object).
    /// It provides common properties that are utilized across various Rapid DTOs.
    /// </summary>
    public class BaseRapidDto
    {
        /// <summary>
        /// Represents the current status of the rapid product update.
        /// It indicates whether the product has been updated, is new, or has been removed.
        /// </summary>
        public RapidProductUpdateType ProductStatus { get; set; }
    }

    /// <summary>
    /// This is a class which is used as a Data Transfer Object (DTO) for the acknowledgment of a Rapid Job.
    /// </summary>
    public class RapidJobAcknowledgmentDto
    {
        /// <summary>
        /// The unique identifier for the Rapid Job.
        /// </summary>
        public int RapidJobId { get; set; }

        /// <summary>
        /// The type of the rapid task that has been acknowledged.
        /// </summary>
        public RapidTaskType RapidTaskType { get; set; }

        /// <summary>
        /// Indicates whether the job is complete.
        /// </summary>
        public bool IsJobComplete { get; set; }

        /// <summary>
        /// Represents whether an error has occurred during the job process.
        /// </summary>
        public bool IsError { get; set; }

        /// <summary>
        /// Error message that is used to capture any error encountered during the job processing.
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Represents a data transfer object (DTO) that contains the result of processing a rapid product.
    /// </summary>
    public class RapidProductResultDto
    {
        /// <summary>
        /// Represents the unique id of the product in the rapid product catalog.
        /// </summary>
        public int? ProductId { get; set; }

        /// <summary>
        /// Stores the hashed value of the product data in MongoDB.
        /// </summary>
        public string ProductMongoHash { get; set; }

        /// <summary>
        /// Contains any error message associated with a failed operation.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Indicates whether the rapid product entity is archived
        /// </summary>
        public bool IsArchived { get; set; }

        /// <summary>
        /// Represents the current status of the rapid product, indicating whether it has been updated, created or deleted.
        /// </summary>
        public RapidProductUpdateType ProductStatus { get; set; }
    }
}
