/*
 * Stores named setting values attached to a field. It supplies only the procedure names and the
 * parameter and column mappings that BaseDao's single-row operations need, and adds no queries of
 * its own. Name and value are both strings, so callers convert typed settings themselves.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class FieldSettingDao : BaseDao<FieldSetting>, IFieldSettingDao
    {
        #region Overrides of BaseDao<FieldSetting>

        protected override string InsertStoredProcedureName
        {
            get { return "adminField_AddFieldSetting"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicField_GetFieldSettingDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminField_UpdateFieldSetting"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminField_DeleteFieldSetting"; }
        }

        /// <summary>
        /// Binds the field id, setting name and setting value after the base parameters, using the
        /// parameter names the write procedures declare.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, FieldSetting entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "fieldId", DbType.Int32, entity.FieldId);
            db.AddInParameter(command, "settingName", DbType.String, entity.SettingName);
            db.AddInParameter(command, "settingValue", DbType.String, entity.SettingValue);
        }

        /// <summary>
        /// Both setting columns are read as strings; field_id is read with the non-nullable integer
        /// accessor.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, FieldSetting entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.FieldId = reader.GetInt32("field_id");
            entity.SettingName = reader.GetString("setting_name");
            entity.SettingValue = reader.GetString("setting_value");
        }

        #endregion
    }
}
