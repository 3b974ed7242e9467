using System.Text;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - VENDORS:
    ///     FK1_VENDOR_SITEID
    ///     FK2_VENDOR_PARENT_VENDORID
	/// </summary>
	[System.Serializable]
	public class Vendor : EntityBase
	{
        //## A delimieter used when adding or retrieving a vendor's description.
        //  This is needed for newer vendors whose Description is data is into a single space
		public const string DescriptionSeperator = "##";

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
		/// PARENTVENDORID
		/// </summary>
		public int? ParentVendorId { get; set; }

		/// <summary>
		/// KEYWORDS
		/// </summary>
		public string KeyWords { get; set; }

		/// <summary>
		/// INTERNALNAME
		/// </summary>
		public string InternalName { get; set; }

		/// <summary>
		/// Shallow copy.
		/// </summary>
		/// <returns></returns>
		public Vendor Clone()
		{
			// Shallow copy. Description and the other strings are shared, and a null
			// ParentVendorId is copied as null.
			return (Vendor)this.MemberwiseClone();
		}

		/// <summary>
		/// Description is stored as a single value db field (max 1000 chars) '##'
		/// delimitates the SEO description, Product list page description,
		/// Product Matrix page description, and Certification text used in Product comparison.
		/// </summary>
		public string Description { get; set; }


		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// InternalName is not printed. Description is printed raw, including its "##"
			// separators.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nSiteId = {0}", this.SiteId);
			builder.AppendFormat("\nName = {0}", this.Name);
			builder.AppendFormat("\nRank = {0}", this.Rank);
			builder.AppendFormat("\nHasImage = {0}", this.HasImage);
			builder.AppendFormat("\nParentVendorId = {0}", this.ParentVendorId);
			builder.AppendFormat("\nKeywords = {0}", this.KeyWords);
			builder.AppendFormat("\nDescription = {0}", this.Description);

			return builder.ToString();
		}
	}
}
