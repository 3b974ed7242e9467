using System.Text;

namespace MelraDex.Core.Data.Entities
{

	/// <summary>
	/// LU_SPECIFICATIONTYPE:
	///		FK1_SPECTYPE
	///		
	/// </summary>
	[System.Serializable]
	public class SpecificationType : EntityBase
	{

		/// <summary>
		/// SPECTYPE
		/// </summary>
		public string SpecType { get; set; }

		/// <summary>
		/// VALIDATIONEXPRESSION
		/// </summary>
		public string ValidationExpression { get; set; }

		/// <summary>
		/// SITEID
		/// </summary>
		public int SiteId { get; set; }

		/// <summary>
		/// SEARCHENABLED
		/// </summary>
		public bool SearchEnabled { get; set; }

		/// <summary>
		/// ISVISIBLE
		/// </summary>
		public bool IsVisible { get; set; }

		/// <summary>
		/// ISEXPANDEDVIEW
		/// </summary>
		public bool IsExpandedView { get; set; }

		/// <summary>
		/// DISPLAYEMPTY
		/// </summary>
		public bool DisplayEmpty { get; set; }


		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// DisplayEmpty and AutoTruncateElasticSearch are not printed.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nSpecType = {0}", this.SpecType);
			builder.AppendFormat("\nValidationExpression = {0}", this.ValidationExpression);
			builder.AppendFormat("\nSiteId ={0}", this.SiteId);
			builder.AppendFormat("\nSearchEnabled ={0}", this.SearchEnabled);
			builder.AppendFormat("\nIsVisible ={0}", this.IsVisible);
			builder.AppendFormat("\nIsExpandedView ={0}", this.IsExpandedView);

			return builder.ToString();
		}


		/// <summary>
		/// Clone the SpecificationType data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public SpecificationType Clone()
		{
			return (SpecificationType)base.MemberwiseClone();
		}

		/// <summary>
		/// Case-insensitive match on SpecType, so "Description" and "DESCRIPTION" both count.
		/// Throws NullReferenceException when SpecType is null. The same holds for the two checks
		/// below.
		/// </summary>
		public bool IsDescription => this.SpecType.ToLowerInvariant() == "description";

		public bool IsQuantity => this.SpecType.ToLowerInvariant() == "quantity";

		/// <summary>
		/// Matches only with exactly one space inside "seo description". Extra or trailing
		/// whitespace makes it false.
		/// </summary>
		public bool IsSeoDescription => this.SpecType.ToLowerInvariant() == "seo description";

		/// <summary>
		/// AUTOTRUNCATEELASTICSEARCH
		/// </summary>
		public bool AutoTruncateElasticSearch { get; set; }
	}
}
