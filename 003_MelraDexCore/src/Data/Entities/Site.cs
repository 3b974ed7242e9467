using System.Text;

using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Entities
{
	/// <summary>
	/// Data Entity - SITES
	///		FK1_HOME_PAGE
	///		FK2_PARENT_SITE
	/// </summary>
	[System.Serializable]
	public class Site : EntityBase
	{
		/// <summary>
		/// NAME - This has been taken from the parent Content.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// HOMEPAGEID
		/// </summary>
		public int? HomepageId { get; set; }

		/// <summary>
		/// THEME
		/// </summary>
		public string Theme { get; set; }

		/// <summary>
		/// MEDIAURL
		/// </summary>
		public string MediaUrl { get; set; }

		/// <summary>
		/// UPLOADPATH
		/// </summary>
		public string UploadPath { get; set; }

		/// <summary>
		/// HEADERIMAGE
		/// </summary>
		public string HeaderImage { get; set; }

		/// <summary>
		/// SITETYPEID
		/// </summary>
		public int SiteTypeId { get; set; }

		/// <summary>
		/// Code is not printed by ToString and has no column note.
		/// </summary>
		public string Code { get; set; }

		/// <summary>
		/// IsHttps
		/// </summary>
		public bool IsHttps { get; set; }


		/// <summary>
		/// Override ToString to help with debugging.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Only Name, Theme, MediaUrl and SiteTypeId are printed. Paths, Code and IsHttps are
			// left out.
			StringBuilder builder = new StringBuilder(base.ToString());

			builder.AppendFormat("\nName = {0}", this.Name);
			builder.AppendFormat("\nTheme ={0}", this.Theme);
			builder.AppendFormat("\nMediaUrl = {0}", this.MediaUrl);
			builder.AppendFormat("\nSiteTypeId = {0}", this.SiteTypeId);
			return builder.ToString();
		}

		/// <summary>
		/// Clone the Site data - shallow copy.
		/// </summary>
		/// <returns></returns>
		public Site Clone()
		{
			// Shallow copy. All string fields are shared with the source, which is harmless
			// because strings are immutable.
			return (Site)base.MemberwiseClone();
		}
	}
}
