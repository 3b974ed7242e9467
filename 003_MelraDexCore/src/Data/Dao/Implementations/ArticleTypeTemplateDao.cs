/*
 * Reads and writes article type templates, which link a site and article type to a template and an
 * optional page, through named stored procedures. The four name properties supply the insert,
 * select, update and delete procedures for the inherited operations, while the two populate
 * methods convert between result columns and procedure parameters. Each lookup method makes a
 * database from the factory, runs its own procedure and maps every row it reads through
 * PopulateEntityFromReader.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations {
	/// <summary>
	/// Article Type Template Data Access Object Class
	/// </summary>
    public class ArticleTypeTemplateDao : BaseDao<ArticleTypeTemplate> , IArticleTypeTemplateDao {
        protected override string InsertStoredProcedureName {
			get { 
				return "adminArticle_AddArticleTypeTemplate";
			}
		}

		protected override string SelectStoredProcedureName {
			get {
                return "adminArticle_GetArticleTypeTemplateDetail";
			}
		}

		protected override string UpdateStoredProcedureName {
			get { 
				return "adminArticle_UpdateArticleTypeTemplate";
			}
		}

		protected override string DeleteStoredProcedureName {
			get { 
				return "adminArticle_DeleteArticleTypeTemplate";
			}
		}

		protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleTypeTemplate entity) {
			// The base mapping runs first, so the inherited fields are set before the columns
			// specific to this entity.
			base.PopulateEntityFromReader(reader, entity);
			entity.SiteId = reader.GetInt32("site_id");
			entity.ArticleTypeId = reader.GetInt32("article_type_id");
			entity.TemplateId = reader.GetInt32("template_id");
			// The page column may hold no value, so it is read as a nullable integer; a template
			// with no page keeps PageId as null.
			entity.PageId = reader.GetNullableInt32("page_id");
		}
		
		protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleTypeTemplate entity) {
			// The parameter names below must match the procedures' parameter names, because the
			// same set of parameters serves both insert and update.
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "siteId", DbType.Int32, entity.SiteId);
			db.AddInParameter(command, "articleTypeId", DbType.Int32, entity.ArticleTypeId);
			db.AddInParameter(command, "templateId", DbType.Int32, entity.TemplateId);
			db.AddInParameter(command, "pageId", DbType.Int32, entity.PageId);
		}

        /// <summary>
        /// Both the article type id and the template id are sent, so at most one matching pair is
        /// expected.
        /// </summary>
        public ArticleTypeTemplate GetArticleTypeTemplate(int articleTypeId, int templateId) {

            ArticleTypeTemplate obj = null;
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_GetArticleTypeTemplateByArticleTypeIdTemplateId");
			db.AddInParameter(command, "articleTypeId", DbType.Int32, articleTypeId);
            db.AddInParameter(command, "templateId", DbType.Int32, templateId);
			
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command))) {
				// Only the first row is read; when the pair has no row, obj stays null and null is
				// returned, so callers must check for it.
				if (reader.Read()) {
                    obj = new ArticleTypeTemplate();
					PopulateEntityFromReader(reader, obj);
				}
			}
			return obj;
		}

		public ArticleTypeTemplateCollection GetArticleTypeTemplates(int articleTypeId) {

			ArticleTypeTemplateCollection collection = new ArticleTypeTemplateCollection();
			Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_GetArticleTypeTemplateByArticleTypeId");
			db.AddInParameter(command, "articleTypeId", DbType.Int32, articleTypeId);
			
			// When no row matches, the empty collection is returned and never null.
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command))) {
				while (reader.Read()) {
                    ArticleTypeTemplate obj = new ArticleTypeTemplate();
					PopulateEntityFromReader(reader, obj);
					collection.Add(obj);
				}
			}
			return collection;
		}

        /// <summary>
        /// Looks up by page id alone; this overload differs from the two-argument version only in
        /// its single argument.
        /// </summary>
        public ArticleTypeTemplate GetArticleTypeTemplate(int pageId) {

            ArticleTypeTemplate obj = null;
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_GetArticleTypeTemplateByPageId");
			db.AddInParameter(command, "pageId", DbType.Int32, pageId);
			
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command))) {
				// As in the two-argument version, a page with no template gives null.
				if (reader.Read()) {
                    obj = new ArticleTypeTemplate();
					PopulateEntityFromReader(reader, obj);
				}
			}
			return obj;
		}

        public ArticleTypeTemplateCollection GetArticleTypeTemplatesForSite(int siteId) {

			ArticleTypeTemplateCollection collection = new ArticleTypeTemplateCollection();
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminArticle_GetArticleTypeTemplateBySiteId");
			db.AddInParameter(command, "siteId", DbType.Int32, siteId);
			
			// Each row becomes a new entity, so a site with three templates returns three items.
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command))) {
				while (reader.Read()) {
                    ArticleTypeTemplate obj = new ArticleTypeTemplate();
					PopulateEntityFromReader(reader, obj);
					collection.Add(obj);
				}
			}
			return collection;
		}
	}
}
