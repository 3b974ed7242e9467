/*
 * Status values: None 0, New 1, Featured 2.
 */
namespace MelraDex.Core.Data.Entities
{
	public enum Status
	{
		#region	Enumeration Members
	
		None		    = 0,
        New = 1,
        Featured = 2

		#endregion	Enumeration Members
	}
}
