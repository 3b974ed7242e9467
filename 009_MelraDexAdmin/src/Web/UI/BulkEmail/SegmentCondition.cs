/*
 * A UI-side condition of a segment field that is turned into a data entity for saving.
 */
namespace MelraDex.Admin.Web.UI.BulkEmail
{
    public class SegmentCondition
    {
        #region Property
        public int Id
        {
            get;
            set;
        }
        public int OperatorId
        {
            get;
            set;
        }
        public string Value
        {
            get;
            set;
        }
        #endregion
        #region Public Method
        /// <summary>
        /// With a positive Id, the stored condition is loaded and overwritten; otherwise a new
        /// entity is filled in. If the load returns null, null is returned and nothing is set.
        /// OperatorId is cast directly to SegmentOperator, and Enabled is always set to true.
        /// </summary>
        public Core.Data.Entities.SegmentCondition PopulateSegmentCondition(int segmentFieldId)
        {
            var segmentCondition = new Core.Data.Entities.SegmentCondition();
            var bulkEmailService = Core.Services.ServiceFactory.CreateService<Core.Services.BulkEmailService>();

            if (this.Id > 0)
            {
                segmentCondition = bulkEmailService.GetSegmentCondition(this.Id);
            }

            if (segmentCondition != null)
            {
                segmentCondition.Value = this.Value;
                segmentCondition.SegmentFieldId = segmentFieldId;
                segmentCondition.Operator = (Core.Data.Entities.SegmentOperator)this.OperatorId;
                segmentCondition.Enabled = true;
            }
            return segmentCondition;
        }
        #endregion
        
    }
}
