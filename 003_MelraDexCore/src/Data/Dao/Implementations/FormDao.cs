/*
 * Persists Form records through stored procedures. Each form holds a definition string, a name, a
 * saved-as-XML flag and an optional site, content type and content id. BaseDao is given the
 * procedure names and the two populate methods. DeleteForms removes forms by site, and
 * RetrieveForm looks one up by content type and content id. Content type is stored as its integer
 * value and cast back to the ContentType enum on read.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities.Settings;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Data access class for form related issues
    /// </summary>
    public class FormDao : BaseDao<Form>, IFormDao
    {
        #region Properties

        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminForm_AddForm";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicForm_SelectFormDetail";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminForm_UpdateForm";
            }
        }

        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminForm_DeleteForm";
            }
        }

        #endregion

        #region Populate Methods

        protected override void PopulateEntityFromReader(NullableDataReader reader, Form entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetNullableInt32("site_id");
            // content_type_id can be null. The cast runs only when a value is present, so a null
            // column leaves ContentType at whatever the entity already held.
            int? formContentTypeId = reader.GetNullableInt32("content_type_id"); ;
            if (formContentTypeId.HasValue)
            {
                // The integer is cast straight to the enum. For example, a stored 3 becomes
                // (ContentType)3 whether or not that value is a named member.
                entity.ContentType = (ContentType)formContentTypeId.Value;
            }
            entity.ContentId = reader.GetNullableInt32("content_id");
            entity.SavedAsXml = reader.GetBoolean("saved_as_xml");
            entity.Definition = reader.GetString("definition");
            entity.Name = reader.GetString("name");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Form entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            // ContentType goes out as a nullable int, mirroring the nullable read of
            // content_type_id.
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int?)entity.ContentType);
            db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
            db.AddInParameter(command, "savedAsXml", DbType.Boolean, entity.SavedAsXml);
            db.AddInParameter(command, "definition", DbType.String, entity.Definition);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
           
        }
        #endregion

        public void DeleteForms(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminForm_DeleteFormBySiteIdList");
            // Deletes by site in one procedure call; the affected row count is discarded.
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(dbCommand);
        }


        #region Retrieve Related Methods
        /// <summary>
        /// Retrieve form xml for the specified contenttype avd contentid
        /// </summary>
        /// <param name="contentType"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public Form RetrieveForm(ContentType contentType, int contentId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand
                ("publicForm_GetFormByContentTypeIdConentIdDetail");
            // Here the enum is cast to a plain int, since contentType is a required argument of
            // this lookup.
            database.AddInParameter(dbCommand, "contentTypeId", DbType.Int32, (int)contentType);
            database.AddInParameter(dbCommand, "contentId", DbType.Int32, contentId);
            Form result = null;
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                // Only the first row is mapped. If several forms match, the rest are ignored, and
                // null means no match.
                if (reader.Read())
                {
                    result = new Form();
                    PopulateEntityFromReader(reader, result);
                }
            }
            return result;
        }
        #endregion
    }
}
