/*
 * Maps Field entities to and from stored procedures, including the nullable content-type links and
 * a set of filtered lookups. PopulateParametersFromEntity and PopulateEntityFromReader feed
 * BaseDao's generic operations, and every custom query reuses the reader mapping for each returned
 * row. Enum properties travel as their integer values: FieldType is always set, while ContentType
 * and FieldContentType are nullable and go to the database as null when absent. Each custom method
 * builds its own command from DatabaseFactory. Several methods fix a content-type parameter
 * themselves (User, Site or Lead) rather than taking it from the caller. Single-row lookups return
 * null when no row comes back, and list lookups return an empty collection.
 */
using System;
using System.Data.Common;
using System.Data;

using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
    /// <summary>
    /// Sealed data-access class for Field that adds site, action, field-type and content-type
    /// filtered queries to the inherited single-entity operations.
    /// </summary>
    public sealed class FieldDao : BaseDao<Field>, IFieldDao
	{
		#region Constructors

		#endregion

		#region Properties

		/// <summary>
		/// Names the procedures used for insert, single-row select, update and delete; as
		/// elsewhere, only the select carries the public prefix.
		/// </summary>
		protected override string InsertStoredProcedureName
		{
			get { return "adminField_AddField"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "publicField_GetFieldDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminField_UpdateField"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminField_DeleteField"; }
		}
		#endregion

		/// <summary>
		/// Builds the insert/update parameters after the base ones; both enum properties and both
		/// nullable enums are sent as Int32.
		/// </summary>
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Field entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);

			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			// FieldType is not nullable here, so its integer value is always sent; the reader side
			// casts field_type_id straight back with no null check.
			db.AddInParameter(command, "fieldTypeId", DbType.Int32, (int)entity.FieldType);
			// A nullable enum cannot be cast to int when empty, so the absent case passes null
			// explicitly instead of calling Value.
			if (entity.ContentType.HasValue)
				db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)entity.ContentType.Value);
			else
				db.AddInParameter(command, "contentTypeId", DbType.Int32, null);

			db.AddInParameter(command, "contentId", DbType.Int32, entity.ContentId);
			db.AddInParameter(command, "actionId", DbType.Int32, entity.ActionId);
			db.AddInParameter(command, "predefinedFieldId", DbType.Int32, entity.PredefinedFieldId);
			db.AddInParameter(command, "fieldText", DbType.String, entity.FieldText);
			db.AddInParameter(command, "fieldDescription", DbType.String, entity.FieldDescription);
			db.AddInParameter(command, "fieldTextAbbreviation", DbType.String, entity.FieldTextAbbreviation);
			if (entity.FieldContentType.HasValue)
				db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, (int)entity.FieldContentType.Value);
			else
				db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, null);
		}

		/// <summary>
		/// Rebuilds a Field from one row; each list and single lookup in this class relies on it,
		/// so its column names must appear in every procedure's result set.
		/// </summary>
		protected override void PopulateEntityFromReader(NullableDataReader reader, Field entity)
		{
			base.PopulateEntityFromReader(reader, entity);

            // SiteId is read as nullable, while GetUserFields and the site queries below always
            // pass a concrete siteId as a parameter.
            entity.SiteId = reader.GetNullableInt32("site_id");
            
			// When content_type_id is null, ContentType is left untouched rather than set, so the
			// entity keeps whatever value a new Field starts with.
			int? temp = reader.GetNullableInt32("content_type_id");
            if (temp.HasValue)
                entity.ContentType = (ContentType)temp.Value;

            entity.ContentId = reader.GetNullableInt32("content_id");
            entity.ActionId = reader.GetNullableInt32("action_id");

            // The same temp variable is reused for the second nullable enum; the same
            // leave-untouched rule applies when field_content_type_id is null.
            temp = reader.GetNullableInt32("field_content_type_id");
            if (temp.HasValue)
                entity.FieldContentType = (ContentType)temp.Value;

            // GetInt32 is used here, not the nullable getter, so field_type_id is expected to
            // always hold a value in the result set.
            entity.FieldType = (FieldType)reader.GetInt32("field_type_id");
            entity.PredefinedFieldId = reader.GetNullableInt32("predefined_field_id");
            entity.FieldText = reader.GetString("field_text");    
            entity.FieldDescription = reader.GetString("field_description");
            entity.FieldTextAbbreviation = reader.GetString("field_text_abbreviation");

		}

		#region Custom methods

        /// <summary>
        /// Lists fields of the given type from the application-field procedure; no site or content
        /// filter is sent.
        /// </summary>
        public FieldCollection GetApplicationFields(FieldType fieldType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetApplicationFieldList");
            db.AddInParameter(command, "fieldTypeId", DbType.Int32, (int)fieldType);

            
            FieldCollection collection = new FieldCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Field entity = new Field();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Site fields of the given type whose field content type is User; callers cannot choose a
        /// different content type here.
        /// </summary>
        public FieldCollection GetUserFields(int siteId, FieldType fieldType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetUserFieldBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            
            // Fixed to ContentType.User, which is what makes this a user-field query rather than a
            // general site one.
            db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, (int)ContentType.User);
            db.AddInParameter(command, "fieldTypeId", DbType.Int32, (int)fieldType);

            FieldCollection collection = new FieldCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Field entity = new Field();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Returns the site's lead-type fields for one action and field type; siteId is sent both
        /// as siteId and as contentId.
        /// </summary>
        public FieldCollection GetSiteLeadTypeFields(int siteId, int actionId, FieldType fieldType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetFieldBySiteIdActionIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
         
            // lead types are stored in the site content type with content_id set as site id
            db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)ContentType.Site);
            // The site id doubles as the content id, matching the storage rule noted just above.
            db.AddInParameter(command, "contentId", DbType.Int32, siteId);

            db.AddInParameter(command, "actionId", DbType.Int32, actionId);
            db.AddInParameter(command, "fieldTypeId", DbType.Int32, (int)fieldType);

            FieldCollection collection = new FieldCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Field entity = new Field();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Fetches lead-type fields attached to a specific piece of content; fieldContentTypeId is
        /// fixed to Lead so only those fields come back.
        /// </summary>
        public FieldCollection GetContentLeadTypeFields(int contentTypeId, int contentId, int actionId, FieldType fieldType)
        {
            // Unlike GetSiteLeadTypeFields, the content type and content id come from the caller,
            // and no site id is sent.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetFieldByFieldContentTypeIdActionIdFieldTypeIdContentTypeIdContentIdList");
            db.AddInParameter(command, "contentTypeId", DbType.Int32, contentTypeId);
            db.AddInParameter(command, "contentId", DbType.Int32, contentId);
            db.AddInParameter(command, "actionId", DbType.Int32, actionId);

            db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, (int)ContentType.Lead);

            db.AddInParameter(command, "fieldTypeId", DbType.Int32, (int)fieldType);

            FieldCollection collection = new FieldCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Field entity = new Field();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Looks for an existing field that matches the one being saved on site, content links,
        /// action, field content type and trimmed text. It returns null when none is found.
        /// </summary>
        public Field GetField(Field savingField)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetFeildByFieldTextFieldContentId");

            // The nullable properties are forwarded in the same way PopulateParametersFromEntity
            // sends them, so the match uses the same encoding that was stored.
            db.AddInParameter(command, "siteId", DbType.Int32, savingField.SiteId);
            if (!savingField.ContentType.HasValue)
                db.AddInParameter(command, "contentTypeId", DbType.Int32, null);
            else
                db.AddInParameter(command, "contentTypeId", DbType.Int32, (int)savingField.ContentType.Value);

            db.AddInParameter(command, "contentId", DbType.Int32, savingField.ContentId);
            db.AddInParameter(command, "actionId", DbType.Int32, savingField.ActionId);
            if (!savingField.FieldContentType.HasValue)
                db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, null);
            else
                db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, (int)savingField.FieldContentType.Value);

            // Trim removes leading and trailing whitespace from the text before matching; a null
            // FieldText throws a NullReferenceException here before any query runs.
            db.AddInParameter(command, "fieldText", DbType.String, savingField.FieldText.Trim());

            // Stays null unless the procedure returns a row, which is how callers tell that no
            // match exists.
            Field field = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                // Only the first row is mapped; any further matching rows are ignored.
                if (reader.Read())
                {
                    field = new Field();
                    this.PopulateEntityFromReader(reader, field);
                }
            }

            return field;
        }

        /// <summary>
        /// Deletes all fields for a site in one call; the affected-row count is discarded.
        /// </summary>
        public void DeleteFieldListBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_DeleteFieldBySiteIdList");

            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Custom fields for one site and one field content type, through a separate procedure from
        /// RetrieveFields even though both take the same two arguments.
        /// </summary>
        public FieldCollection GetCustomFields(int siteId, ContentType fieldContentType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetCustomFieldBySiteIdFieldContentTypeIdList");
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, (int)fieldContentType);

            FieldCollection collection = new FieldCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Field entity = new Field();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Fields linked to a segment field type within one site; the parameter order here is
        /// segmentFieldTypeId then siteId, the reverse of most other methods.
        /// </summary>
        public FieldCollection GetFieldsBySegmentFieldTypeId(int segmentFieldTypeId, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetFieldsBySegmentFieldTypeIdList");
            db.AddInParameter(command, "segmentFieldTypeId", DbType.Int32, segmentFieldTypeId);
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            FieldCollection collection = new FieldCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Field entity = new Field();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }
        
        /// <summary>
        /// Single lookup by name within a site, returning null when nothing matches and mapping
        /// only the first row if several do.
        /// </summary>
        public Field GetFieldByName(string fieldName, int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetFieldByNameDetail");
            db.AddInParameter(command, "fieldName", System.Data.DbType.String, fieldName);
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);

            Field field = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    field = new Field();
                    PopulateEntityFromReader(reader, field);
                }
            }

            return field;
        }

        /// <summary>
        /// Same as GetFieldByName but also filtered by a raw field type id; it takes an int instead
        /// of a FieldType value, so callers pass the enum's integer themselves.
        /// </summary>
        public Field GetFieldByNameSiteIdFieldType(string fieldName, int siteId, int fieldTypeId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetFieldByNameSiteIdFieldType");
            db.AddInParameter(command, "fieldName", System.Data.DbType.String, fieldName);
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "fieldTypeId", System.Data.DbType.Int32, fieldTypeId);

            Field field = null;

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    field = new Field();
                    PopulateEntityFromReader(reader, field);
                }
            }

            return field;
        }

        /// <summary>
        /// Custom fields of one field content type across all sites, since no site id is sent.
        /// </summary>
        public FieldCollection GetAllCustomFields(ContentType fieldContentType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetAllCustomFieldsList");
            db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, (int)fieldContentType);

            FieldCollection collection = new FieldCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Field entity = new Field();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// All fields for a site and field content type, with no field-type filter; the overload
        /// below narrows by field type through a different procedure.
        /// </summary>
        public FieldCollection RetrieveFields(int siteId, ContentType fieldContentType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetFieldBySiteIdFieldContentTypeIdList");
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, (int)fieldContentType);

            FieldCollection collection = new FieldCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Field entity = new Field();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }

        /// <summary>
        /// Adds a field-type filter to the overload above; each overload calls its own procedure,
        /// so changing one does not change the other.
        /// </summary>
        public FieldCollection RetrieveFields(int siteId, ContentType fieldContentType, FieldType fieldType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminField_GetFieldBySiteIdFieldContentTypeIdFieldTypeIdList");
            db.AddInParameter(command, "siteId", System.Data.DbType.Int32, siteId);
            db.AddInParameter(command, "fieldContentTypeId", DbType.Int32, (int)fieldContentType);
            db.AddInParameter(command, "fieldTypeId", System.Data.DbType.Int32, (int)fieldType);

            FieldCollection collection = new FieldCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Field entity = new Field();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            return collection;
        }
        #endregion
    }
}
