/*
 * Holds a user's authentication flags, id, display name, location and country as settable
 * properties.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Web
{
	public class User
	{
		public bool Authenticated { get; set; }
		public int UserId { get; set; }
		public string DisplayName { get; set; }
		public GeoLocation Location { get; set; }
		public Country Country { get; set; }
		public bool PartiallyAuthenticated { get; set; }
	}
}
