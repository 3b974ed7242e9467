// Stand-in for createsend_dotnet (Campaign Monitor's client; the service is hosted and can't be had):
// the service's errors and import results, written from this project's calls. See README, "stubs/".
using System;
using System.Collections.Generic;

namespace createsend_dotnet
{
    /// <summary>
    /// An error answered by the service: a code and a message.
    /// </summary>
    [Serializable]
    public class ErrorResult
    {
        public string Code { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// An error that carries the data of a call that partly failed (e.g. a subscriber import).
    /// </summary>
    [Serializable]
    public class ErrorResult<T> : ErrorResult
    {
        public T ResultData { get; set; }
    }

    /// <summary>
    /// A call the service refused. <see cref="Error"/> holds the answer; it is also stored in
    /// Data["ErrorResult"].
    /// </summary>
    [Serializable]
    public class CreatesendException : Exception
    {
        public CreatesendException(ErrorResult error)
            : base(error.Message)
        {
            Error = error;
            Data["ErrorResult"] = error;
        }

        public ErrorResult Error { get; private set; }
    }

    /// <summary>
    /// Outcome of a subscriber import.
    /// </summary>
    public class BulkImportResults
    {
        public int TotalUniqueEmailsSubmitted { get; set; }

        public int TotalExistingSubscribers { get; set; }

        public int TotalNewSubscribers { get; set; }

        public List<string> DuplicateEmailsInSubmission { get; set; }

        /// <summary>
        /// One entry per address that was not imported.
        /// </summary>
        public List<ImportResult> FailureDetails { get; set; }
    }

    /// <summary>
    /// Why one address of an import failed.
    /// </summary>
    public class ImportResult : ErrorResult
    {
        public string EmailAddress { get; set; }
    }
}
