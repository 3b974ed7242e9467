using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.ContentTag entity with
	/// its associated tags.
	///</summary>
	[Serializable]
	public class TagInformation
	{
	        /// <summary>
	        /// The tag list is created at construction, so Tags is never null, even when the
	        /// content has no tags.
	        /// </summary>
	        private TagCollection _tags = new TagCollection();

		#region Properties

		/// <summary>
		/// Gets or sets the core.ContentTag entity property.
		///</summary>
		public ContentTag Content { get; set; }

		/// <summary>
		/// Gets the core.TagCollection collection property.
		///</summary>
		public TagCollection Tags
		{
			// No setter is exposed, so tags are added to this one list.
			get { return _tags; }
		}

		#endregion

		#region Constructors

		public TagInformation()
		{
		}

		#endregion

		#region Methods

		#endregion
	}
}
