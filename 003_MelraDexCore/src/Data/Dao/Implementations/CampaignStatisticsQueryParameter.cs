/*
 * Holds the filter, paging and sort inputs that CampaignStatisticsQueryBuilder reads, and ToString
 * turns all of them into one text value.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace MelraDex.Core.Data.Dao.Implementations
{
	[Serializable]
	public class CampaignStatisticsQueryParameter
	{
		public int SiteId { get; set; }

		public int? CampaignTypeId { get; set; }

		public int? CampaignId { get; set; }

		public string CampaignName { get; set; }

		public int? VendorId { get; set; }

		public int StartIndex { get; set; }

		public int EndIndex { get; set; }

		public string SortBy { get; set; }

		public string SortOrder { get; set; }

		public override string ToString()
		{
			// The XML serializer writes every public property and the bytes are Base64 encoded, so
			// two parameters with equal property values give equal strings.
			var returnValue = "Null";
			using (var destinationStream = new MemoryStream())
			{
				var serializer = new XmlSerializer(typeof(CampaignStatisticsQueryParameter));
				serializer.Serialize(destinationStream, this);
				destinationStream.Seek(0, SeekOrigin.Begin);
				var bytes = new byte[destinationStream.Length];
				destinationStream.Read(bytes, 0, bytes.Length);
				returnValue = System.Convert.ToBase64String(bytes);
			}

			return returnValue;
		}
	}
}
