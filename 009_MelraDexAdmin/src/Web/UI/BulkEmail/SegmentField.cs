/*
 * A UI-side segment field with a list of conditions, turned into a data entity by
 * PopulateSegmentFieldEntity. That method loads the stored field when Id is positive or starts a
 * new one. It then copies the segment id, type and field id and, for static fields with a
 * predefined field, looks up the table column name. Conditions are not converted here, because
 * SegmentCondition.PopulateSegmentCondition takes the segment field id separately.
 */
using System.Collections.Generic;
using MelraDex.Core.Services;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Helpers;

namespace MelraDex.Admin.Web.UI.BulkEmail
{
    public class SegmentField
    {
        #region Declare private variable
        private List<SegmentCondition> _conditions = new List<SegmentCondition>();
        #endregion
        #region Property

        public int Id { get; set; }
        public int? FieldId { get; set; }
        public int TypeId { get; set; }
        public List<SegmentCondition> Conditions
        {
            get
            {
                return _conditions;
            }
            set
            {
                _conditions = value;
            }
        }
        #endregion
        #region Public Method
        /// <summary>
        /// Returns null when Id is positive but no stored field is found.
        /// </summary>
        public Core.Data.Entities.SegmentField PopulateSegmentFieldEntity(int segmentId)
        {
            var segmentField = new Core.Data.Entities.SegmentField();
            var bulkEmailService = ServiceFactory.CreateService<BulkEmailService>();
            var fieldService = ServiceFactory.CreateService<FieldService>();

            if (this.Id > 0)
            {
                segmentField = bulkEmailService.GetSegmentField(this.Id);
            }

            if (segmentField != null)
            {
                segmentField.SegmentId = segmentId;
                segmentField.FieldType = (SegmentFieldType)this.TypeId;
                segmentField.FieldId = this.FieldId;
                segmentField.Enabled = true;
                // FieldName changes only for a Static field whose FieldId points to a field with a
                // predefined field id; otherwise a loaded entity keeps its previous FieldName.
                Core.Data.Entities.Field field = null;
                if (segmentField.FieldType == SegmentFieldType.Static)
                {
                    if (this.FieldId.HasValue)
                    {
                        field = fieldService.GetField(this.FieldId.Value);
                    }
                }
                if (field != null)
                {
                    if (field.PredefinedFieldId.HasValue)
                    {
                        PredefinedFieldType predefinedFieldType = (PredefinedFieldType)field.PredefinedFieldId.Value;
                        segmentField.FieldName = EnumHelper.GetTableColumnNameByPredefinedFieldType(predefinedFieldType);
                    }
                }
            }

            return segmentField;
        }
        #endregion
        
    }
}
