/*
 * Wraps the "Requests" JSON array of per-IP request statistics.
 */
using Newtonsoft.Json;

namespace MelraDex.Core.Data.Dto
{
	[JsonObject]
	public class TrafficAnalysisDto
	{
		[JsonProperty(PropertyName = "Requests")]
		public RequestInformationDto[] Requests { get; set; }
	}
}
