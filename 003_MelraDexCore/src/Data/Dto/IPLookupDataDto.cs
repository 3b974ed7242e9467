/*
 * Maps one record of an IP lookup JSON reply onto a flat set of properties through
 * Newtonsoft.Json. Each property is bound to its lowercase JSON name by JsonProperty, so the C#
 * names can differ from the names on the wire. Every field is kept as a string, including
 * coordinates, counts and yes/no flags, so callers must parse any value they need as a number or a
 * boolean.
 */
using Newtonsoft.Json;

namespace MelraDex.Core.Data.Dto
{
	[JsonObject]
	public class IPLookupDataDto
	{
		[JsonProperty(PropertyName = "name")]
		public string Name { get; set; }

		[JsonProperty(PropertyName = "website")]
		public string Website { get; set; }

		[JsonProperty(PropertyName = "street")]
		public string Street { get; set; }

		[JsonProperty(PropertyName = "city")]
		public string City { get; set; }

		[JsonProperty(PropertyName = "regionShort")]
		public string RegionShort { get; set; }

		[JsonProperty(PropertyName = "region")]
		public string Region { get; set; }

		[JsonProperty(PropertyName = "postal")]
		public string Postal { get; set; }

		[JsonProperty(PropertyName = "countryShort")]
		public string CountryShort { get; set; }

		[JsonProperty(PropertyName = "country")]
		public string Country { get; set; }

		[JsonProperty(PropertyName = "phone")]
		public string Phone { get; set; }

		[JsonProperty(PropertyName = "employees")]
		public string Employees { get; set; }

		[JsonProperty(PropertyName = "revenue")]
		public string Revenue { get; set; }

		[JsonProperty(PropertyName = "sicGroup")]
		public string SicGroup { get; set; }

		[JsonProperty(PropertyName = "category")]
		public string Category { get; set; }

		[JsonProperty(PropertyName = "sicCode")]
		public string SicCode { get; set; }

		[JsonProperty(PropertyName = "naicsGroup")]
		public string NaicsGroup { get; set; }

		[JsonProperty(PropertyName = "category2")]
		public string Category2 { get; set; }

		[JsonProperty(PropertyName = "naicsCode")]
		public string NaicsCode { get; set; }

		/// <summary>
		/// Coordinates are held as text, and nothing here converts them to numbers, so parse them
		/// before doing any arithmetic.
		/// </summary>
		[JsonProperty(PropertyName = "latitude")]
		public string Latitude { get; set; }

		[JsonProperty(PropertyName = "longitude")]
		public string Longitude { get; set; }

		[JsonProperty(PropertyName = "confidence")]
		public string Confidence { get; set; }

		/// <summary>
		/// These flags are strings as well, so any test of them depends on the exact text the
		/// service sends.
		/// </summary>
		[JsonProperty(PropertyName = "isISP")]
		public string IsISP { get; set; }

		[JsonProperty(PropertyName = "isWifi")]
		public string IsWifi { get; set; }
	}
}
