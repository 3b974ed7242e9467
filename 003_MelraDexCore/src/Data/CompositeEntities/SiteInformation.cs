using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// Composite object associating the core.Site entity with
	/// the HTTP alias it was matched by.
	///</summary>
	[Serializable]
	public class SiteInformation
	{
		#region Properties

		/// <summary>
		/// Gets or sets the core.Site entity property.
		///</summary>
		public Site Site { get; set; }

		/// <summary>
		/// This holds the alias the site was matched by, which can differ from other aliases of the
		/// same site; it starts null.
		/// </summary>
		public string MatchedHttpAlias { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Site and MatchedHttpAlias both start null until the code that builds this object assigns
		/// them.
		/// </summary>
		public SiteInformation()
		{
		}

		#endregion

		#region Methods

		#endregion
	}
}
