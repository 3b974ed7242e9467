using System.Text;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - LU_SPECIFICATIONS:
    ///     FK1_CONTENTTYPEIDCONTENTID_SPECID
    ///     FK1_SPECIFICATION
    ///     FK2_SPECIFICATION
	/// </summary>
	[System.Serializable]
	public class Specification : EntityBase
	{

		/// <summary>
		/// CONTENTTYPEID
		/// </summary>
		public ContentType ContentType { get; set; }

		/// <summary>
		/// CONTENTID
		/// </summary>
		public int ContentId { get; set; }

		/// <summary>
		/// SPECID
		/// </summary>
		public int SpecificationTypeId { get; set; }

		/// <summary>
		/// SPECVALUE
		/// </summary>	
		public string SpecificationValue { get; set; }

		/// <summary>
		/// DISPLAYOPTIONS
		/// </summary>
		public int DisplayOptions { get; set; }

		/// <summary>
		/// SORTORDER
		/// </summary>
		public short SortOrder { get; set; }


		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// The label printed is ContentTypeId, but the value is the ContentType enum, which
			// prints by name unless the value has no defined member.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nContentTypeId = {0}", this.ContentType);
			builder.AppendFormat("\nContentId = {0}", this.ContentId);
			builder.AppendFormat("\nSpecificationTypeId = {0}", this.SpecificationTypeId);
			builder.AppendFormat("\nSpecification = {0}", this.SpecificationValue);
			builder.AppendFormat("\nDisplayOptions = {0}", this.DisplayOptions);
			builder.AppendFormat("\nSortOrder = {0}", this.SortOrder);

			return builder.ToString();
		}

		/// <summary>
		/// Clone the Specification data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public Specification Clone()
		{
			// Shallow copy. SpecificationValue is a string, so sharing it between the clone and
			// the source is harmless.
			return (Specification)this.MemberwiseClone();
		}

	}
}
