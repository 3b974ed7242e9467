/*
 * Reads and writes exhibitions, each tied to a site and an article and carrying a date range and a
 * logo. BaseDao is specialised through the procedure-name overrides and the two Populate methods.
 * The site, article and paging queries reuse the reader mapping for each row, and the paged query
 * also returns a total row count through an output parameter. RestoreExhibition reuses the
 * parameter mapping and adds the id and creation time, so an exhibition is written with its
 * existing identity. Every method opens its own Database from the factory and keeps no state
 * between calls.
 */
using System;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;


namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ExhibitionDao : BaseDao<Exhibition>, IExhibitionDao
    {
        protected override string SelectStoredProcedureName
        {
            get { return "publicExhibition_GetExhibitionDetail"; }
        }


        protected override string InsertStoredProcedureName
        {
            get { return "adminExhibition_AddExhibition"; }
        }


        protected override string UpdateStoredProcedureName
        {
            get { return "adminExhibition_UpdateExhibition"; }
        }


        protected override string DeleteStoredProcedureName
        {
            get { return "adminExhibition_DeleteExhibition"; }
        }


        /// <summary>
        /// Maps eight exhibition columns after the base fields. StartDate and EndDate are taken
        /// exactly as stored in the row.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Exhibition entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            entity.Name = reader.GetString("name");
            entity.Title = reader.GetString("title");
            entity.Description = reader.GetString("description");
            entity.StartDate = reader.GetDateTime("start_date");
            entity.EndDate = reader.GetDateTime("end_date");
            entity.LogoName = reader.GetString("logo_name");
            entity.ArticleId = reader.GetInt32("article_id");
        }


        /// <summary>
        /// Supplies the same eight fields as parameters. RestoreExhibition also calls this method,
        /// so adding or renaming a parameter here also changes what the restore procedure receives.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Exhibition entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "name", DbType.String, entity.Name);
            db.AddInParameter(command, "title", DbType.String, entity.Title);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "startDate", DbType.DateTime, entity.StartDate);
            db.AddInParameter(command, "endDate", DbType.DateTime, entity.EndDate);
            db.AddInParameter(command, "logoName", DbType.String, entity.LogoName);
            db.AddInParameter(command, "articleId", DbType.Int32, entity.ArticleId);
        }


        /// <summary>
        /// Returns every exhibition of the site in one collection, with no paging. A site with no
        /// exhibitions yields an empty collection.
        /// </summary>
        public ExhibitionCollection GetExhibitionsBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("publicExhibition_GetExhibitionBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);

            ExhibitionCollection collection = new ExhibitionCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Exhibition entity = new Exhibition();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }
            return collection;
        }


        /// <summary>
        /// Deletes all exhibitions of a site in one procedure call. The returned row count is
        /// ignored.
        /// </summary>
        public void DeleteExhibitionsBySiteId(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_DeleteExhibitionBySiteIdList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.ExecuteNonQuery(command);
        }


        /// <summary>
        /// Pages by start and end index, as the category and vendor page lists do. The bounds go to
        /// the procedure unchecked.
        /// </summary>
        public ExhibitionCollection GetExhibitionBySiteIdPageList(int siteId, int startIndex, int endIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionBySiteIdPageList");
            db.AddInParameter(command, "siteId", DbType.Int32, siteId);
            db.AddInParameter(command, "startIndex", DbType.Int32, startIndex);
            db.AddInParameter(command, "endIndex", DbType.Int32, endIndex);
            // Size 4 is the byte width of the Int32 output value.
            db.AddOutParameter(command, "rowCount", DbType.Int32, 4);
            ExhibitionCollection collection = new ExhibitionCollection();
            using(NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while(reader.Read())
                {
                    Exhibition entity = new Exhibition();
                    PopulateEntityFromReader(reader, entity);
                    collection.Add(entity);
                }
            }

            // Read after the reader is disposed, because output parameter values are set only once
            // the result set has been closed. The cast to int? keeps TotalCount nullable.
            collection.TotalCount = (int?)db.GetParameterValue(command, "rowCount");
            return collection;
        }


        /// <summary>
        /// The result is a collection, so if several exhibitions share the article, all of them are
        /// returned.
        /// </summary>
        public ExhibitionCollection GetExhibitionsByArticleId(int articleId)
        {
            Database db = DatabaseFactory.CreateDatabase();                     
            DbCommand command = db.GetStoredProcCommand("adminExhibition_GetExhibitionByArticleIdList");
            db.AddInParameter(command, "articleId", DbType.Int32, articleId);

            ExhibitionCollection collection = new ExhibitionCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Exhibition entity = new Exhibition();
                    PopulateEntityFromReader(reader,entity);
                    collection.Add(entity);
                }
            }
            return collection;           
        }


        /// <summary>
        /// Sends the mapped fields plus the entity's own Id and Created to the restore procedure,
        /// so the written row can keep the identity and creation time the object already holds.
        /// </summary>
        public void RestoreExhibition(Exhibition exhibition)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminExhibition_RestoreExhibition");
            // The mapping runs first and the two extra parameters are appended after it. Their
            // names must not collide with names the mapping, including the base part, already
            // adds.
            PopulateParametersFromEntity(db, command, exhibition);
            db.AddInParameter(command, "exhibitionId", DbType.Int32, exhibition.Id);
            db.AddInParameter(command, "created", DbType.DateTime, exhibition.Created);
            db.ExecuteNonQuery(command);
        }
    }
}
