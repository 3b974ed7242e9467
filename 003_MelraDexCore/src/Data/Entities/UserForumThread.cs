using System;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data entity - USERFORUMTHREADS
	/// </summary>
	[Serializable]
	public class UserForumThread: EntityBase
	{
		/// <summary>
		/// USERID - FK1
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// THREADID - FK2
		/// </summary>
		public int ForumThreadId { get; set; }

		/// <summary>
		/// RECEIVEEMAILALERT
		/// </summary>
		public bool ReceiveEmailAlert { get; set; }

	}
}
