using System;
using System.Text;
using MelraDex.Core.Data.Collections;


namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - LU_UPLOAD_PRODUCT
	/// </summary>
	[Serializable]
	public class UploadProduct : EntityBase
	{
		/// <summary>
		/// BATCHID
		/// </summary>
		public string BatchId { get; set; }

		/// <summary>
		/// TEMPPRODUCTID
		/// </summary>
		public int TempProductId { get; set; }

		/// <summary>
		/// VENDORID
		/// </summary>
		public int VenderId { get; set; }

		/// <summary>
		/// PRODUCTNAME
		/// </summary>
		public string ProductName { get; set; }

		/// <summary>
		/// CATALOGNUMBER
		/// </summary>
		public string CatalogNumber { get; set; }

		/// <summary>
		/// PRICE
		/// </summary>
		public Decimal Price { get; set; }

		/// <summary>
		/// URL
		/// </summary>
		public string Url { get; set; }

		/// <summary>
		/// FILENAME
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// SITEID
		/// </summary>
		public int SiteId { get; set; }

		/// <summary>
		/// PRODUCTTYPE
		/// </summary>
		public int ProductType { get; set; }

		/// <summary>
		/// UPLOADEDPARENTPRODUCTID
		/// </summary>
		public int UploadedParentProductId { get; set; }

		/// <summary>
		/// ISTEMPPARENTPRODUCTID
		/// </summary>
		public bool IsTempParentProductId { get; set; }

		/// <summary>
		/// CHILDPRODUCTONDB
		/// </summary>
		public string ChildProductOnDB { get; set; }

		/// <summary>
		/// CHILDPRODUCTONEXCEL
		/// </summary>
		public string ChildProductOnExcel { get; set; }

		/// <summary>
		/// COMPRESSIONPRODUCTNAME
		/// </summary>
		public string CompressionProductName { get; set; }

		/// <summary>
		/// COMPRESSIONGROUP
		/// </summary>
		public string CompressionGroup { get; set; }


		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Unlike the other entities, this does not start from base.ToString, so the base
			// entity output is not included.
			StringBuilder builder = new StringBuilder();

			// FileName and ProductType are not printed.
			builder.AppendFormat("\nBatchId = {0}", this.BatchId);
			builder.AppendFormat("\nTempProductId = {0}", this.TempProductId);
			// The property and its label are spelled VenderId while the column is VENDORID. A
			// rename would break callers that use the property name.
			builder.AppendFormat("\nVenderId = {0}", this.VenderId);
			builder.AppendFormat("\nProductName = {0}", this.ProductName);
			builder.AppendFormat("\nCatalogNumber = {0}", this.CatalogNumber);
			builder.AppendFormat("\nPrice = {0}", this.Price);
			builder.AppendFormat("\nUrl = {0}", this.Url);
			builder.AppendFormat("\nSiteId = {0}", this.SiteId);
			builder.AppendFormat("\nUploadedParentProductId = {0}", this.UploadedParentProductId);
			builder.AppendFormat("\nIsTempParentProductId = {0}", this.IsTempParentProductId);
			builder.AppendFormat("\nChildProductOnDB = {0}", this.ChildProductOnDB);
			builder.AppendFormat("\nChildProductOnExcel = {0}", this.ChildProductOnExcel);
			builder.AppendFormat("\nCompressionProductName = {0}", this.CompressionProductName);
			builder.AppendFormat("\nCompressionGroup = {0}", this.CompressionGroup);

			return builder.ToString();
		}

	}
}
