using System;

using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.ArticleResource entity with
	/// zero or many associated core.ArticleResourceAttribute entities.
	///</summary>
	[Serializable]
	public class ResourceInformation
	{
	        /// <summary>
	        /// The attribute list is created eagerly, so a resource with no attributes exposes an
	        /// empty collection, not null.
	        /// </summary>
	        private ArticleResourceAttributeCollection _articleResourceAttributeCollection = new ArticleResourceAttributeCollection();

		#region Properties

		/// <summary>
		/// Gets or sets the core.ArticleResource entity property.
		///</summary>
		public ArticleResource ArticleResource { get; set; }

		/// <summary>
		/// Gets the core.ArticleResourceAttributeCollection collection property.
		///</summary>
		public ArticleResourceAttributeCollection ArticleResourceAttributeCollection
		{
			// The property name matches its type name; there is no setter, so attributes are added
			// to this list.
			get { return _articleResourceAttributeCollection; }
		}

		#endregion

		#region Constructors

		public ResourceInformation()
		{
		}

		#endregion
	}
}
