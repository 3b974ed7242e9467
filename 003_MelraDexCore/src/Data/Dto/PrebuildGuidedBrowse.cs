/*
 * Holds one guided-browse path: its start and end search options by id and name, plus all option
 * ids in one string.
 */
namespace MelraDex.Core.Data.Dto
{

	public class PrebuildGuidedBrowse
	{

		public int StartSearchOptionId { get; set; }

		public string StartSearchOptionName { get; set; }

		public int EndSearchOptionId { get; set; }

		public string EndSearchOptionName { get; set; }

		public string AllSearchOptionIds { get; set; }
	}
}
