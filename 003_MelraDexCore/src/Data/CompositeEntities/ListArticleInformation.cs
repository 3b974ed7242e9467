using System;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// ListArticleInformation
	/// </summary>
	[Serializable]
	public class ListArticleInformation
	{
		/// <summary>
		/// Article
		/// </summary>
		public Article Article
		{
			// Both properties start null.
			get; set; }

		/// <summary>
		/// GroupName
		/// </summary>
		public string GroupName
		{
			get; set; }
	}
}
