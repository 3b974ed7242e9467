/*
 * Persists Citation records, which hold article metadata such as title, journal, DOI, PubMed id
 * and links tied to a product, and builds paged citation listings. CitationDao supplies BaseDao's
 * procedure names and mappings and flags the owning product as content-modified before each save.
 * It also offers lookups by product, by product with DOI and PubMed id, and a paged, time-windowed
 * list. The paged list comes from CitationsListQueryBuilder, which assembles a T-SQL batch;
 * CitationDao maps its rows with the same reader mapper and receives the @totalCount assignment
 * through an output parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace MelraDex.Core.Data.Dao.Implementations
{
	/// <summary>
	/// Provides functionality to manipulate the Citation table
	/// </summary>
	[Interceptor( typeof( CachingInterceptor ) )]
	public class CitationDao : BaseDao<Citation>, ICitationDao
	{
		#region SQL Statement
		protected override string InsertStoredProcedureName
		{
			get { return "adminCitation_AddCitation"; }
		}

		protected override string SelectStoredProcedureName
		{
			get { return "adminCitation_GetCitationDetail"; }
		}

		protected override string UpdateStoredProcedureName
		{
			get { return "adminCitation_UpdateCitation"; }
		}

		protected override string DeleteStoredProcedureName
		{
			get { return "adminCitation_DeleteCitation"; }
		}

		#endregion

		protected override void PopulateEntityFromReader(NullableDataReader reader, Citation entity)
		{
			base.PopulateEntityFromReader(reader, entity);
			entity.ProductId = reader.GetInt32("product_id");
			entity.Title = reader.GetString("title");
			entity.JournalName = reader.GetString("journal_name");
			entity.PublishedDate = reader.GetDateTime("published_date");
			entity.RalnerenUrl = reader.GetString("ralneren_url");
			entity.ArticleUrl = reader.GetString("article_url");
			entity.Doi = reader.GetString("doi");
			entity.Authors = reader.GetString("authors");
			entity.PubmedUrl = reader.GetString("pubmed_url");
			entity.PubmedId = reader.GetString("pubmed_id");
		}

		protected override void PopulateParametersFromEntity(Database db, DbCommand command, Citation entity)
		{
			base.PopulateParametersFromEntity(db, command, entity);
			db.AddInParameter(command, "@productId", DbType.Int32, entity.ProductId);
			db.AddInParameter(command, "@title", DbType.String, entity.Title);
			db.AddInParameter(command, "@journalName", DbType.String, entity.JournalName);
			db.AddInParameter(command, "@publishedDate", DbType.DateTime, entity.PublishedDate);
			db.AddInParameter(command, "@ralnerenUrl", DbType.String, entity.RalnerenUrl);
			db.AddInParameter(command, "@articleUrl", DbType.String, entity.ArticleUrl);
			db.AddInParameter(command, "@doi", DbType.String, entity.Doi);
			db.AddInParameter(command, "@authors", DbType.String, entity.Authors);
			db.AddInParameter(command, "@pubmedUrl", DbType.String, entity.PubmedUrl);
			db.AddInParameter(command, "@pubmedId", DbType.String, entity.PubmedId);
		}

		public override void Save(Citation entity)
		{
			// The product flag is updated through a separately created product DAO before the
			// citation is written, so if base.Save then fails, the flag stays set.
			var fac = new DaoFactory();
			var dao = fac.CreateDao<IProductDao>();
			dao.UpdateProductContentModifiedStatus(entity.ProductId.ToString(), true);
			base.Save(entity);
		}

		public Citation GetCitationsByProductIdDoiPubMedId(int productId, string doi, string pubMedId)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminCitation_GetCitationByProductIdDoiPubMedId");
			db.AddInParameter(dbCommand, "@productId", DbType.Int32, productId);
			db.AddInParameter(dbCommand, "@doi", DbType.String, doi);
			db.AddInParameter(dbCommand, "@pubMedId", DbType.String, pubMedId);
			// The entity is created before reading. When no row matches, the method returns an
			// empty Citation rather than null, so callers must check its fields instead of testing
			// for null.
			Citation entity = new Citation();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				if (reader.Read())
				{
					PopulateEntityFromReader(reader, entity);
				}
			}
			return entity;
		}
        public CitationCollection GetCitationsByProductIdDuration(int productId, int duration, string sortParams, int startIndex, int endIndex)
        {
            // The builder checks sortParams and embeds the product, duration and row range
            // directly in the SQL text, so only the finished query string is sent as a parameter.
            var queryBuilder = new CitationsListQueryBuilder(productId, duration, sortParams, startIndex, endIndex);
            var db = DatabaseFactory.CreateDatabase();
            var dbCommand = db.GetStoredProcCommand("publicPlatform_ExecuteSqlWithTotalCount");
            db.AddInParameter(dbCommand, "query", DbType.String, queryBuilder.BuildPagedCitationByProductIdDurationQuery());
            // Size 4 is the byte width of an Int32; the executed batch fills this parameter
            // through its @totalCount assignment.
            db.AddOutParameter(dbCommand, "totalCount", DbType.Int32, 4);
            CitationCollection collection = new CitationCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Citation citation = new Citation();
                    PopulateEntityFromReader(reader, citation);
                    collection.Add(citation);
                }
            }
            // Output parameter values are only available once the reader is closed, which is why
            // this read comes after the using block.
            collection.TotalCount = (int)db.GetParameterValue(dbCommand, "totalCount");
            return collection;
        }

		public CitationCollection GetCitationsByProductId(int productId)
		{
			Database db = DatabaseFactory.CreateDatabase();
			DbCommand dbCommand = db.GetStoredProcCommand("adminCitation_GetCitationByProductId");
			db.AddInParameter(dbCommand, "@productId", DbType.Int32, productId);
			CitationCollection collection = new CitationCollection();
			using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
			{
				while (reader.Read())
				{
					Citation entity = new Citation();
					PopulateEntityFromReader(reader, entity);
					collection.Add(entity);
				}
			}
            // This list is not paged, so its total count is just the number of rows read.
            collection.TotalCount = collection.Count;
			return collection;
		}

		public void UpdateProductContentModified(DateTime? taskLastRunDate)
		{
			var db = DatabaseFactory.CreateDatabase();
			var dbCommand = db.GetStoredProcCommand("adminScheduler_UpdateProductContentModifiedByCitation");
            // A null date is sent as DBNull. The object cast gives both branches of the
            // conditional a common type.
            db.AddInParameter(dbCommand, "taskLastRunDate", DbType.DateTime, taskLastRunDate.HasValue ? (object)taskLastRunDate.Value : DBNull.Value);
			db.ExecuteNonQuery(dbCommand);
		}
	}

    /// <summary>
    /// Builds the paged query that lists the citations of a product
    /// </summary>
    public class CitationsListQueryBuilder
    {
        /// <summary>
        /// Accepts a comma-separated list of word-character column names, each optionally in square
        /// brackets and optionally followed by ASC or DESC in any letter case. For example, "title
        /// DESC, [published_date]" matches, while "LEN(title)" does not, because parentheses are
        /// not word characters.
        /// </summary>
        private static readonly Regex SortParamsPattern =
            new Regex(@"^\s*\[?\w+\]?(\s+(ASC|DESC))?(\s*,\s*\[?\w+\]?(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase);

        private int _productId;
        private int _duration;
        private string _sortParams;
        private int _startIndex;
        private int _endIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="CitationsListQueryBuilder"/> class.
        /// </summary>
        /// <param name="productId">The product id.</param>
        /// <param name="duration">The number of months to look back.</param>
        /// <param name="sortParams">The sort expression.</param>
        /// <param name="startIndex">The first row index.</param>
        /// <param name="endIndex">The last row index.</param>
        public CitationsListQueryBuilder(int productId, int duration, string sortParams, int startIndex, int endIndex)
        {
            _productId = productId;
            _duration = duration;
            // The sort text is pasted into the ORDER BY, so anything null or failing the pattern
            // is replaced by [citation_id], giving a fixed default order.
            _sortParams = sortParams != null && SortParamsPattern.IsMatch(sortParams) ? sortParams : "[citation_id]";
            _startIndex = startIndex;
            _endIndex = endIndex;
        }

        public string BuildPagedCitationByProductIdDurationQuery()
        {
            StringBuilder builder = new StringBuilder();
            // The pieces form one batch. The CTE must come immediately before the SELECT that uses
            // it, and the count follows as a separate statement with its own FROM and WHERE.
            BuildCTE(builder);
            BuildCTESelect(builder);
            BuildTotalCountSelect(builder);
            return builder.ToString();
        }

        private void BuildCTE(StringBuilder builder)
        {
            builder.AppendLine("WITH CitationList AS (");
            // ROW_NUMBER numbers the filtered rows from 1 in sort order, and citation_id is
            // renamed to id; the outer select pages on that row number.
            builder.AppendLine("SELECT [citation_id] AS [id],[product_id],[title],[journal_name],[published_date],[ralneren_url],[article_url],[doi],[enabled],[created],[modified],[authors],[pubmed_url],[pubmed_id], ROW_NUMBER() OVER (ORDER BY " + _sortParams + ") AS [row_index]");
            BuildFromClause(builder);
            BuildWhereClause(builder);
            builder.AppendLine(")");
        }

        private void BuildCTESelect(StringBuilder builder)
        {
            builder.AppendLine("SELECT [id],[product_id],[title],[journal_name],[published_date],[ralneren_url],[article_url],[doi],[enabled],[created],[modified],[authors],[pubmed_url],[pubmed_id]");
            builder.AppendLine("FROM CitationList");
            // BETWEEN is inclusive at both ends: startIndex 11 and endIndex 20 return rows 11 to
            // 20, which is ten rows.
            builder.AppendLine("WHERE [row_index] BETWEEN " + _startIndex + " AND " + _endIndex);
        }

        private void BuildTotalCountSelect(StringBuilder builder)
        {
            // The count repeats the same FROM and WHERE, so it counts every matching citation, not
            // just the current page.
            builder.AppendLine("SELECT @totalCount = COUNT(citation_id)");
            BuildFromClause(builder);
            BuildWhereClause(builder);
        }

        private void BuildFromClause(StringBuilder builder)
        {
            builder.AppendLine("FROM [citation]");
        }

        private void BuildWhereClause(StringBuilder builder)
        {
            // Keeps the product's citations created within the last _duration months. With
            // _duration 6, the lower bound is six months before the current server time.
            builder.AppendLine("WHERE product_id = " + _productId + " AND created >= DATEADD(MONTH, (-1 * " + _duration + "), GETDATE())");
        }
    }
}
