using System.Collections.Generic;
using Newtonsoft.Json;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Dto
{
	[JsonObject]
	public class RequestInformationDto
	{
		[JsonProperty(PropertyName = "IPAddress")]
		public string IPAddress { get; set; }

		// The number of times this IP Address has been through the router in some defined time period
		[JsonProperty(PropertyName = "Count")]
		public int Count { get; set; }

		// The pages that this IP Address has requested and how many times they were requested in some defined time period
		[JsonProperty(PropertyName = "FixedUrlInfo")]
		public Dictionary<string, RequestFixedUrlInformation> FixedUrlInfo { get; set; }

		/// <summary>
		/// Parameterless constructor for Json.NET deserialization.
		/// </summary>
		public RequestInformationDto()
		{
		}

		/// <summary>
		/// Copies FixedUrlInfo by reference, so the DTO and ipInfo share one dictionary. Throws on
		/// a null ipInfo.
		/// </summary>
		public RequestInformationDto(RequestIPInformation ipInfo)
		{
			this.IPAddress = ipInfo.IPAddress;
			this.Count = ipInfo.Count;
			this.FixedUrlInfo = ipInfo.FixedUrlInfo;
		}
	}
}
