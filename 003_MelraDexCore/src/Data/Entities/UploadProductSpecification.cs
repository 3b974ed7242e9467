using System;
using System.Text;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - LU_UPLOAD_PRODUCT_SPECIFICATION
	/// </summary>
	[Serializable]
	public class UploadProductSpecification : EntityBase
	{
		/// <summary>
		/// PRODUCTUPLOADID - natural key
		/// </summary>
		public int ProductUploadId { get; set; }

		/// <summary>
		/// SPECIFICATIONNAME - natural key
		/// </summary>
		public string SpecificationName { get; set; }

		/// <summary>
		/// SPECIFICATIONVALUE - unique key
		/// </summary>
		public string SpecificationValue { get; set; }


		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Does not start from base.ToString, so only the three upload fields appear.
			StringBuilder builder = new StringBuilder();

			// The key comments say ProductUploadId plus SpecificationName form the natural key.
			builder.AppendFormat("\nProductUploadId = {0}", this.ProductUploadId);
			builder.AppendFormat("\nSpecificationName = {0}", this.SpecificationName);
			builder.AppendFormat("\nSpecificationValue = {0}", this.SpecificationValue);

			return builder.ToString();
		}

	}
}
