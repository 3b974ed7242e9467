/*
 * Holds a token for a user, the last authentication time if any, and a remember-me flag.
 */
using System;

namespace MelraDex.Core.Data.Entities
{
	[Serializable]
	public class UserToken : EntityBase
	{
		public int UserId { get; set; }

        public string Token { get; set; }

        public DateTime? LastAuthenticatedTimestamp { get; set; }

        public bool IsRememberMeEnabled { get; set; }
	}
}
