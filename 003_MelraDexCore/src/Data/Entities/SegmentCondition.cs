using System;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Defines the <see cref="SegmentCondition"/> entity
	/// </summary>
	[Serializable]
	public class SegmentCondition : EntityBase
	{
		/// <summary>
		/// The Segment Field Id
		/// </summary>
		public int SegmentFieldId { get; set; }

		/// <summary>
		/// The Segment Condition operator
		/// </summary>
		public SegmentOperator Operator { get; set; }

		/// <summary>
		/// The Segment Condition value
		/// </summary>
		public string Value { get; set; }
	}
}
