/*
 * Maps ContentSpecificationType rows to and from entities through stored procedures; each row
 * links a specification type to one content item, identified by content type and content id. The
 * four name overrides and the two populate overrides fill in BaseDao's overridable members for
 * single-row insert, update, delete and select. The two public methods build their own commands
 * against the default Enterprise Library database. Reading a list reuses PopulateEntityFromReader,
 * so any column added there must also be returned by the list procedure.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ContentSpecificationTypeDao : BaseDao<ContentSpecificationType>,
                                                          IContentSpecificationTypeDao
    {
        protected override string DeleteStoredProcedureName
        {
            get
            {
                return "adminProduct_DeleteContentSpecificationType";
            }
        }

        protected override string InsertStoredProcedureName
        {
            get
            {
                return "adminProduct_AddContentSpecificationType";
            }
        }

        protected override string UpdateStoredProcedureName
        {
            get
            {
                return "adminProduct_UpdateContentSpecificationType";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicProduct_GetContentSpecificationTypeDetail";
            }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, ContentSpecificationType entity)
        {
            // The base mapping runs first, so base-mapped columns are filled before the three
            // columns specific to this type.
            base.PopulateEntityFromReader(reader, entity);

            entity.SpecificationTypeId = reader.GetInt32("specification_type_id");
            // The stored integer is cast straight to the enum, and an id with no matching
            // ContentType member still converts without error.
            entity.ContentType = (ContentType)reader.GetInt32("content_type_id");
            entity.ContentId = reader.GetInt32("content_id");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ContentSpecificationType entity)
        {
            // Base parameters are added before these three, so the command carries both sets.
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "specificationTypeId", DbType.String, entity.SpecificationTypeId);
            db.AddInParameter(command, "contentTypeId", DbType.Int32, entity.ContentType);
            db.AddInParameter(command, "contentId", DbType.String, entity.ContentId);
        }

        /// <summary>
        /// Returns an empty collection, never null, when no rows match. Otherwise each row is
        /// mapped through PopulateEntityFromReader and added in the order the procedure returns it.
        /// </summary>
        public ContentSpecificationTypeCollection GetContentSpecificationTypesByContentIdContentType(ContentType contentType, int contentId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminProduct_GetContentSpecificationsByContentTypeIdAndContentId");
            database.AddInParameter(command, "contentId", DbType.Int32, contentId);
            // The content type is sent as its underlying integer value.
            database.AddInParameter(command, "contentTypeId", DbType.Int32, (int)contentType);

            ContentSpecificationTypeCollection contentSpecificationTypes = new ContentSpecificationTypeCollection();

            // All rows are read inside the using block, so the collection is complete before the
            // reader is disposed.
            using (var reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    var contentSpecificationType = new ContentSpecificationType();
                    PopulateEntityFromReader(reader, contentSpecificationType);
                    contentSpecificationTypes.Add(contentSpecificationType);
                }
            }

            return contentSpecificationTypes;
        }

        /// <summary>
        /// Removes rows for a whole site in one procedure call and returns nothing; which rows
        /// count as belonging to the site is decided inside the procedure.
        /// </summary>
        public void DeleteContentToSpecificationBySiteId(int siteId)
        {
            var database = DatabaseFactory.CreateDatabase();

            var command =
                database.GetStoredProcCommand("adminProduct_DeleteContentSpecificationTypeBySiteId");
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(command);
        }
    }
}
