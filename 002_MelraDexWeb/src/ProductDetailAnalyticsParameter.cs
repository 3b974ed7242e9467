namespace MelraDex.Web
{
	/// <summary>
	/// ProductDetailAnalyticsParameter
	/// </summary>
	public static class ProductDetailAnalyticsParameter
	{
		/// <summary>
		/// Array Size.
		/// </summary>
		public const int ArraySize = 5;

		/// <summary>
		/// Navigated Category ID.
		/// </summary>
		public const int NavigatedCategoryId = 0;

		/// <summary>
		/// Product Position In Matrix.
		/// </summary>
		public const int ProductPositionInMatrix = 1;

		/// <summary>
		/// Search Option Ids.
		/// </summary>
		public const int SearchOptionIds = 2;

		/// <summary>
		/// Matrix Vendor Position.
		/// </summary>
		public const int MatrixVendorPosition = 3;

		/// <summary>
		/// Search Text.
		/// </summary>
		public const int SearchText = 4;
	}
}
