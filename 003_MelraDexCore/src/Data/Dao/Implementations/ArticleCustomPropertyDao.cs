/*
 * Stores per-article values of custom properties and reads them back in several shapes. These are
 * a single value by property id or by name, the list for one article, flat lists across many
 * articles, a dictionary grouped by article, and a query built at run time. As in the other DAOs,
 * BaseDao gets the four procedure names and a two-way column mapping, and every read method sends
 * its rows through PopulateEntityFromReader. One search method differs: ArticleListQueryBuilder
 * produces SQL text that a generic execute procedure runs, so that text must return the same
 * columns the mapper reads.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Web.UI.Articles;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ArticleCustomPropertyDao : BaseDao<ArticleCustomProperty>, IArticleCustomPropertyDao
    {
        #region methods

        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleCustomProperty"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminArticle_GetArticleCustomProperty"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleCustomProperty"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleCustomProperty"; }
        }

        /// <summary>
        /// property_name is read here but has no matching parameter in
        /// PopulateParametersFromEntity, so the name only flows out of the database. Every query
        /// feeding this mapper, including the SQL built at run time, must still return that column
        /// alongside the id, value and article id.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleCustomProperty entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.CustomPropertyId = reader.GetInt32("custom_property_id");
            entity.CustomPropertyValue = reader.GetString("custom_property_value");

            entity.ArticleId = reader.GetInt32("article_id");
            entity.CustomPropertyName = reader.GetString("property_name");
        }

        /// <summary>
        /// Only the article id, property id and value are sent. An entity whose name changed is
        /// saved without that change.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleCustomProperty entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "articleId", DbType.Int32, entity.ArticleId);
            db.AddInParameter(command, "customPropertyId", DbType.Int32, entity.CustomPropertyId);
            db.AddInParameter(command, "customPropertyValue", DbType.String, entity.CustomPropertyValue);
        }

        /// <summary>
        /// Removes all property values for the given site in one call.
        /// </summary>
        public void DeleteArticleCustomProperty(int siteId) 
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_DeleteArticleCustomPropertyBySite");
            database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(cmd);
        }


        /// <summary>
        /// Gets a list of ArticleCustomProperty entity. (by Article Id)
        /// </summary>
        /// <param name="articleId"></param>
        /// <returns>Returns ArticleCustomPropertyCollection. </returns>
        public ArticleCustomPropertyCollection GetArticleCustomProperty(int articleId)
        {
            // An article with no stored values yields an empty collection, not null.
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleCustomPropertyList");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);
            ArticleCustomPropertyCollection entities = new ArticleCustomPropertyCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleCustomProperty entity = new ArticleCustomProperty();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }

            /// <summary>
        /// Gets a single ArticleCustomProperty entity.
        /// </summary>
        /// <param name="articleId"></param>
        /// <param name="customPropertyId"></param>
        /// <returns>An ArticleCustomProperty entity, represented by articleId + customPropertyId.</returns>
        public ArticleCustomProperty GetArticleCustomPropertyById(int articleId, int customPropertyId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleCustomPropertyById");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);
            database.AddInParameter(cmd, "customPropertyId", DbType.Int32, customPropertyId);
            // The entity is created before reading, so when no row matches the caller gets an
            // unpopulated ArticleCustomProperty rather than null. This differs from the null that
            // ArticleAuthorDao.GetArticleAuthor returns, so callers have to inspect the fields
            // instead of testing for null.
            ArticleCustomProperty entity = new ArticleCustomProperty();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                // Every row is mapped into the same object, so if the procedure returns several
                // rows the values of the last one remain.
                while (reader.Read())
                {
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }

        public ArticleCustomProperty GetArticleCustomPropertyByName(int articleId, string customPropertyName)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleCustomPropertyByName");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);
            database.AddInParameter(cmd, "customPropertyName", DbType.String, customPropertyName);
            // Same pattern as the lookup by id: an unpopulated entity when nothing matches, and
            // the last row's values when several match.
            ArticleCustomProperty entity = new ArticleCustomProperty();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    PopulateEntityFromReader(reader, entity);
                }
            }
            return entity;
        }

        /// <summary>
        /// Removes every property value of one article, leaving the property definitions to
        /// DeleteArticleCustomPropertyByCustomProperty's counterpart callers.
        /// </summary>
        public void DeleteArticleCustomPropertyForArticle(int articleId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_DeleteArticleCustomPropertyByArticle");
            database.AddInParameter(cmd, "articleId", DbType.Int32, articleId);

            database.ExecuteNonQuery(cmd);
        }

        public void DeleteArticleCustomPropertyByCustomProperty(int customPropertyId)
        {
            var database = DatabaseFactory.CreateDatabase();
            // Removes the values of one property across all articles in a single call.
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_DeleteArticleCustomPropertyByCustomPropertyId");
            database.AddInParameter(cmd, "customPropertyId", DbType.Int32, customPropertyId);

            database.ExecuteNonQuery(cmd);
        }

        #region bs user search
        /// <summary>
        /// Builds SQL text with ArticleListQueryBuilder from the search parameter and the requested
        /// property ids, then runs it through the publicPlatform_executeSql procedure. The shape of
        /// the result depends entirely on that builder, so its select list has to provide every
        /// column PopulateEntityFromReader reads.
        /// </summary>
        public ArticleCustomPropertyCollection GetArticleCustomProperties(ArticleListQueryParameter parameter, List<int> customPropertyIds)
        {
            ArticleListQueryBuilder queryBuilder = new ArticleListQueryBuilder();
            string sql = queryBuilder.GetArticleCustomPropertyQuery(parameter, customPropertyIds);
            
            var db = DatabaseFactory.CreateDatabase();
            DbCommand cmd = db.GetStoredProcCommand("publicPlatform_executeSql");
            db.AddInParameter(cmd, "query" , DbType.String , sql );

            var entity = new ArticleCustomPropertyCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleCustomProperty aEntity = new ArticleCustomProperty();
                    PopulateEntityFromReader(reader, aEntity);
                    entity.Add(aEntity);
                }
            }
            return entity;
        }

        /// <summary>
        /// Both id lists travel as single strings whose format the procedure parses. The result is
        /// one flat collection, not grouped by article; GetArticlesCustomPropertyList does the
        /// grouping.
        /// </summary>
        public ArticleCustomPropertyCollection GetArticleCustomPropertiesByArticleIdsCustomPropertyIds(string articleIds, string customPropertyIds)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleCustomPropertiesByArticleIdsCustomPropertyIdsList");
            database.AddInParameter(cmd, "articleIds", DbType.String, articleIds);
            database.AddInParameter(cmd, "customPropertyIds", DbType.String, customPropertyIds);

            ArticleCustomPropertyCollection entities = new ArticleCustomPropertyCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleCustomProperty entity = new ArticleCustomProperty();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }
        #endregion bs user search

        /// <summary>
        /// Groups rows by ArticleId. For rows (5,a), (7,b), (5,c) the result is {5: [a, c], 7:
        /// [b]}, and each collection keeps the row order of the procedure. An article with no rows
        /// gets no key at all, so callers must check ContainsKey before indexing.
        /// </summary>
        public  Dictionary<int ,ArticleCustomPropertyCollection> GetArticlesCustomPropertyList(string articleIds) 
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticlesCustomPropertyList");
            database.AddInParameter(cmd, "articleIds", DbType.String, articleIds);
            Dictionary<int, ArticleCustomPropertyCollection> entities = new Dictionary<int, ArticleCustomPropertyCollection>();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleCustomProperty entity = new ArticleCustomProperty();
                    PopulateEntityFromReader(reader, entity);
                    // The key comes from the entity after mapping, so the row has to be populated
                    // before this lookup.
                    if (entities.ContainsKey(entity.ArticleId))
                    {
                        entities[entity.ArticleId].Add(entity);
                    }
                    else
                    {
                        // The first row for an article creates its collection; later rows for the
                        // same article take the branch above.
                        entities[entity.ArticleId] = new ArticleCustomPropertyCollection();
                        entities[entity.ArticleId].Add(entity);
                    }
                }
            }
            return entities;

        }

 
        /// <summary>
        /// A null siteId is passed through unchanged, leaving its meaning to the procedure.
        /// </summary>
        public ArticleCustomPropertyCollection GetArticleOverallRatingCustomProperties(int? siteId)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleOverallRatingCustomPropertyList");
            database.AddInParameter(cmd, "siteId", DbType.Int32, siteId);

            ArticleCustomPropertyCollection entities = new ArticleCustomPropertyCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleCustomProperty entity = new ArticleCustomProperty();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }

        /// <summary>
        /// Fetches one named property for many articles in a single round trip. The result holds
        /// only the rows the procedure returns, so an article without that property has no entry,
        /// and callers matching by article must use each entity's ArticleId.
        /// </summary>
        public ArticleCustomPropertyCollection GetArticleCustomPropertyByCustomPropertyNameArticleIdList(string articleIdList, string customPropertyName)
        {
            var database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("adminArticle_GetArticleCustomPropertyByNameArticleIdList");
            database.AddInParameter(cmd, "articleIdList", DbType.String, articleIdList);
            database.AddInParameter(cmd, "customPropertyName", DbType.String, customPropertyName);

            ArticleCustomPropertyCollection entities = new ArticleCustomPropertyCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (reader.Read())
                {
                    ArticleCustomProperty entity = new ArticleCustomProperty();
                    PopulateEntityFromReader(reader, entity);
                    entities.Add(entity);
                }
            }
            return entities;
        }
        #endregion
    }
}
