using System;
using System.Text;

namespace DALMELIO.Rapid.Domain.Tasks
{
    public class Task : Common.DomainEntity
    {
        /// <summary>
        /// File name of the uploaded file
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Status of the task uploaded.
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// Date and time when the file was uploaded
        /// </summary>
        public DateTime Created { get; set; }
        
        /// <summary>
        /// SiteId associated with the uploaded file
        /// </summary>
        public int SiteId { get; set; }

        /// <summary>
        /// Vendor Id associated with the task
        /// </summary>
        public int? VendorId { get; set; }

        /// <summary>
        /// Email address associated with the uploaded file
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Will be set to the user that is staging the task
        /// </summary>
        public int? UserId { get; set; }



        /// <summary>
        /// Dump starts with the base "Id: n" line, then one field per line; the cast to TaskType
        /// prints the member name, or the bare number when Status matches no member.
        /// </summary>
        public override string ToString()
        {
            var result = new StringBuilder();
            result.AppendFormat("{0}", base.ToString());
            result.AppendFormat("\nFile Name: {0}", Name);
            result.AppendFormat("\nStatus: {0}", (TaskType) Status);
            result.AppendFormat("\nCreated: {0}", Created);
            // A null VendorId prints as an empty value. SiteId, Email and UserId are not part of
            // the dump.
            result.AppendFormat("\nVendor Id: {0}", VendorId);

            return result.ToString();
        }
    }
}
