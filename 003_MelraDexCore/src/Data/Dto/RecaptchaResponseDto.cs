/*
 * Reads only the "success" flag from a reCAPTCHA verification JSON reply.
 */
using Newtonsoft.Json;

namespace MelraDex.Core.Data.Dto
{
	[JsonObject]
	public class RecaptchaResponseDto
	{
		[JsonProperty(PropertyName = "success")]
		public bool Success { get; set; }
	}
}
