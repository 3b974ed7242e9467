/*
 * Pairs a rapid task with its effected record count collection.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// RapidTaskInformation
	/// </summary>
	[Serializable]
	public class RapidTaskInformation
	{
		/// <summary>
		/// RapidTask
		/// </summary>
		public RapidTask RapidTask
		{
			get; set; }

		/// <summary>
		/// RapidTaskEffectedRecordCountCollection
		/// </summary>
		public RapidTaskEffectedRecordCountCollection RapidTaskEffectedRecordCountCollection
		{
			// Neither property is initialized, so both are null until a caller assigns them.
			get; set; }
	}
}
