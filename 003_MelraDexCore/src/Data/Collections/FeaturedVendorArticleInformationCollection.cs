using System;

using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
	/// <summary>
	/// Represents a collection of FeaturedVendorArticleInformation objects.
	///</summary>
	[Serializable]
	public class FeaturedVendorArticleInformationCollection : EntityCollection<MelraDex.Core.Data.CompositeEntities.FeaturedVendorArticleInformation>
	{
	    /// <summary>
	    /// This typed list adds nothing beyond its EntityCollection base.
	    /// </summary>
	    public FeaturedVendorArticleInformationCollection() {}
	}
}
