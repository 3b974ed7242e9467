using System;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Defines the <see cref="SegmentField"/> entity
	/// </summary>
	[Serializable]
	public class SegmentField : EntityBase
	{
		/// <summary>
		/// The SegmentId.
		/// </summary>
		public int SegmentId { get; set; }

		/// <summary>
		/// The FieldId. This value must be specified when <see cref="FieldType"/> is defined as <see cref="SegmentFieldType.PublicUser"/>. In all other cases, this value should be null.
		/// </summary>
		public int? FieldId { get; set; }

		/// <summary>
		/// The Field Type
		/// </summary>
		public SegmentFieldType FieldType { get; set; }

		/// <summary>
		/// The Field Name. This value must be specified when <see cref="FieldType"/> is defined as <see cref="SegmentFieldType.PublicUserCustom"/>, otherwise this field should be banked.
		/// </summary>
		public string FieldName { get; set; }
	}
}
