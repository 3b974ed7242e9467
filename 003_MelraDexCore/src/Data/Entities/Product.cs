using System.Text;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Shallow-copyable, debug-printable entity that carries both persisted columns and search-time
	/// values. Clone shares references, so changes made through a clone's reference-typed members
	/// reach the source object.
	/// </summary>
	[System.Serializable]
	public class Product : EntityBase
	{
		/// <summary>
		/// SITEID
		/// </summary>
		public int SiteId { get; set; }

		/// <summary>
		/// NAME
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// RANK
		/// </summary>
		public int Rank { get; set; }

		/// <summary>
		/// HASIMAGE
		/// </summary>
		public bool HasImage { get; set; }

		/// <summary>
		/// CATALOGNUMBER
		/// </summary>
		public string CatalogNumber { get; set; }

		/// <summary>
		/// PRODUCTTYPEID
		/// </summary>
		public ProductType ProductType { get; set; }

		/// <summary>
		/// STATUSID
		/// </summary>
		public Status Status { get; set; }

		/// <summary>
		/// HASRELATED
		/// </summary>
		public bool HasRelated { get; set; }

		/// <summary>
		/// HASMODEL
		/// </summary>
		public bool HasModel { get; set; }

		/// <summary>
		/// COMPLETENESS
		/// </summary>
		public int Completeness { get; set; }

		/// <summary>
		/// BUSINESSVALUE
		/// </summary>
		public int BusinessValue { get; set; }

		public long Flag1 { get; set; }

		public long Flag2 { get; set; }

		public long Flag3 { get; set; }

		public long Flag4 { get; set; }

		public bool SearchContentModified { get; set; }

		/// <summary>
		/// Hidden from matrix and search fields
		/// </summary>
		public bool Hidden { get; set; }

		public bool IgnoreInRapid { get; set; }

		/// <summary>
		/// This Id is set when Product is not Master
		/// </summary>
		public int? ParentProductId { get; set; }

		public int? LegacyContentId { get; set; }

		/// <summary>
		/// Clone the product data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public Product Clone()
		{
			// MemberwiseClone copies value fields and references only. The Name and CatalogNumber
			// strings are shared, which is harmless because strings are immutable.
			return (Product)base.MemberwiseClone();
		}


		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Starts from the base ToString so the base entity's output comes first, followed by
			// this type's fields, one per line.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nName = {0}", this.Name);
			builder.AppendFormat("\nRank = {0}", this.Rank);
			builder.AppendFormat("\nSiteId = {0}", this.SiteId);
			builder.AppendFormat("\nHasImage = {0}", this.HasImage);
			builder.AppendFormat("\nCatalogNumber = {0}", this.CatalogNumber);
			builder.AppendFormat("\nProductType = {0}", this.ProductType);
			builder.AppendFormat("\nStatus = {0}", this.Status);
			builder.AppendFormat("\nHasRelated = {0}", this.HasRelated);
			builder.AppendFormat("\nHasModel = {0}", this.HasModel);
			builder.AppendFormat("\nCompleteness = {0}", this.Completeness);
			// SearchRank is filled by search results and is not persisted, so on a product loaded
			// from the database it prints as 0.
			builder.AppendFormat("\nSearchRank = {0}", this.SearchRank);

			return builder.ToString();
		}

		/// <summary>
		/// This is a decimal populated by search results.
		/// Not persisted in the database.
		/// </summary>
		public double SearchRank { get; set; }

		/// <summary>
		/// When this flag has been set to false product should not appear in the product matrix search (but will be returned in all other searches)
		/// Not persisted in the database.
		/// </summary>
		public bool ShowInMatrix { get; set; }

		/// <summary>
		/// To show product detail page as active page based on some product type and to keep compatible old
		/// design functionalty (which acts as static Url generation and also 301 redirection in some scenario for SEO)
		/// Not persisted in the database.
		/// </summary>
		public bool ShowDetailPage { get; set; }

		/// <summary>
		/// DefaultRank and DefaultSearchRank are kept alongside Rank and SearchRank. Code that
		/// changes one of each pair does not update the other.
		/// </summary>
		public int DefaultRank { get; set; }

		public double DefaultSearchRank { get; set; }
	}
}
