using System;
using System.Collections.Generic;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ProgressiveFilterInformation
	/// </summary>
	[Serializable]
	public class ProgressiveFilterInformation
	{
		/// <summary>
		/// Created with the instance and has no setter, so it is never null; the keys and values
		/// are filled by callers.
		/// </summary>
		private Dictionary<int, int> _validContents = new Dictionary<int, int>();

		/// <summary>
		/// ContentType
		/// </summary>
		public ContentType ContentType
		{ get; set; }

		/// <summary>
		/// FacetName
		/// </summary>
		public string FacetName
		{
			// Built from the ContentType enum name, e.g. ContentType value Product with id 12
			// gives "Product_12". Renaming an enum member changes this name.
			get { return ContentType + "_" + ContentId; }
		}

		/// <summary>
		/// ContentId
		/// </summary>
		public int ContentId
		{ get; set; }

		/// <summary>
		/// SearchInfo
		/// </summary>
		public CategorySearchInformation SearchInfo
		{ get; set; }

		/// <summary>
		/// ValidContents
		/// </summary>
		public Dictionary<int, int> ValidContents
		{
			get { return _validContents; }
		}
	}
}
