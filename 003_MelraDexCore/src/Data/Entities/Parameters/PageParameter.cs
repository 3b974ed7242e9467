namespace MelraDex.Core.Data.Entities.Parameters
{
	/// <summary>
	/// Data Entity - PAGEPARAMETERS
	/// </summary>
	[System.Serializable]
	public class PageParameter: BaseParameter
	{
		/// <summary>
		/// PAGEID
		/// </summary>
		public int PageId { get; set; }

	}
}
