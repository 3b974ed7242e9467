using System;
namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Defines the <see cref="SegmentAdditionalEmail"/> entity.
	/// </summary>
	[Serializable]
	public class SegmentAdditionalEmail : EntityBase
	{
		/// <summary>
		/// The SegmentId.
		/// </summary>
		public int SegmentId { get; set; }

		/// <summary>
		/// The email address.
		/// </summary>
		public string Email { get; set; }
	}
}
