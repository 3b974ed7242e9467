using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
	/// <summary>
	/// PublicUserDetailExcelSummary
	/// </summary>
	public class PublicUserDetailExcelSummary
	{
		/// <summary>
		/// Site
		/// </summary>
		public Site Site
		{
			// Not marked Serializable, unlike most records here.
			get; set; }

		/// <summary>
		/// FilePath
		/// </summary>
		public string FilePath
		{
			get; set; }

		/// <summary>
		/// UserCount
		/// </summary>
		public int UserCount
		{
			get; set; }
	}
}
