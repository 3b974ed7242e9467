/*
 * Combines a segment field, its conditions and a code-block identifier string.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// SegmentFieldInformation
	/// </summary>
	[Serializable]
	public class SegmentFieldInformation
	{
		/// <summary>
		/// The condition collection is created with the object and has no setter, so callers add
		/// conditions to this instance in place.
		/// </summary>
		private SegmentConditionCollection _segmentConditions = new SegmentConditionCollection();

		/// <summary>
		/// SegmentField
		/// </summary>
		public SegmentField SegmentField
		{
			get; set; }

		/// <summary>
		/// SegmentConditions
		/// </summary>
		public SegmentConditionCollection SegmentConditions
		{
			get { return _segmentConditions; }
		}

		/// <summary>
		/// SegmentCodeBlockIdentifier
		/// </summary>
		public string SegmentCodeBlockIdentifier
		{ get; set; }
	}
}
