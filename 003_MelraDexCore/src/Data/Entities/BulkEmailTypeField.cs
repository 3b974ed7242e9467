/*
 * Links a bulk email type to a field, flagging fields related to the campaign type.
 */
namespace MelraDex.Core.Data.Entities
{
	public class BulkEmailTypeField : EntityBase
	{
		public int BulkEmailTypeId { get; set; }
		public int FieldId { get; set; }
		public bool CampaignTypeRelated { get; set; }
	}
}
