using System;

namespace MelraDex.BulkEmail
{
    /// <summary>
	/// Represents a segment in a mailing list
	/// </summary>
    public class ListSegment
    {
		/// <summary>
		/// The id of the segment. 
		/// </summary>
        public string SegmentId { get; set; }

		/// <summary>
		/// The name of the segment within the mailing list
		/// </summary>
        public string Name { get; set; }

		/// <summary>
		/// Total contacts within the segment
		/// </summary>
        public int MemberCount { get; set; }

		/// <summary>
		/// The date and time the segment was added to the mailing list
		/// </summary>
        public DateTime Created { get; set; }

		/// <summary>
		/// The date and time the segment was last modified in a mailing list
		/// </summary>
        public DateTime Modified { get; set; }
    }
}
