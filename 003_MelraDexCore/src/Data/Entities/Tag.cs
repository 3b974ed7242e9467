using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Entities
{

	/// <summary>
	/// Data Entity - ASPNETTAGS
	/// </summary>
	[System.Serializable]
	public class Tag : EntityBase
	{
		/// <summary>
		/// CONTENTTAGID
		/// </summary>
		public int ContentTagId { get; set; }

		/// <summary>
		/// TAGNAME
		/// </summary>
		public string TagName { get; set; }

		/// <summary>
		/// MODIFIEDBY
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// IS_PUBLIC_USER
		/// </summary>
		public bool IsPublicUser { get; set; }

	}
}
