using System;
using System.Collections.Generic;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ContentBatch
	/// </summary>
	[Serializable]
	public class ContentBatch
	{
		/// <summary>
		/// ContentIds
		/// </summary>
		public IEnumerable<int> ContentIds
		{
			// Can hold a lazy sequence, so enumerating it more than once may run the query again.
			get; set; }


		/// <summary>
		/// Success
		/// </summary>
		public bool Success
		{
			get; set; }
	}
}
