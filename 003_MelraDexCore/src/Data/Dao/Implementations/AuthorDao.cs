namespace MelraDex.Core.Data.Dao.Implementations
{
    #region using directives
    using Collections;
    using CompositeEntities;
    using Entities;
    using Interfaces;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using System;
    using System.Data;
    #endregion

    /// <summary>
    /// Author dao implementation.
    /// </summary>
    public sealed class AuthorDao : BaseDao<Author>, IAuthorDao
    {
        #region property overrides

        /// <summary>
        /// Override for the DeleteStoredProcedureName property.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteAuthor"; }
        }

        /// <summary>
        /// Override for the InsertStoredProcedureName property.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddAuthor"; }
        }

        /// <summary>
        /// Override for the UpdateStoredProcedureName property.
        /// </summary>
        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateAuthor"; }
        }

        /// <summary>
        /// Override for the SelectStoredProcedureName property.
        /// </summary>
        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetAuthorDetail"; }
        }
        #endregion

        #region method overrides

        /// <summary>
        /// Populates entity from a datareader.
        /// </summary>
        /// <param name="reader">Reader that includes field data.</param>
        /// <param name="entity">Entity to populate. Should never be null.</param>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Author entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteId = reader.GetInt32("site_id");
            entity.FirstName = reader.GetString("first_name");
            entity.LastName = reader.GetString("last_name");
            entity.Organization = reader.GetString("organization");
            entity.Title = reader.GetString("title");
            entity.Position = reader.GetString("position");
            entity.Department = reader.GetString("department");
            entity.ProfileHtml = reader.GetString("profile_html");
            entity.HasImage = reader.GetBoolean("has_image");
            entity.Email = reader.GetString("email");
            // Country is optional, so it is read as a nullable int, while every other numeric
            // column here must be non-null.
            entity.CountryId = reader.GetNullableInt32("country_id");
            entity.Degree = reader.GetString("degree");
            entity.SpeakerTitle = reader.GetString("speaker_title");
            // The author type id is cast directly to AuthorType, so an unknown id becomes an
            // unnamed enum value.
            entity.AuthorType = (AuthorType)reader.GetInt32("author_type_id");
        }

        /// <summary>
        /// Inserts database parameters to the command object using
        /// fields of the provided entity object.
        /// </summary>
        /// <param name="db">Database object that will be mapped to.</param>
        /// <param name="command">Command object to populate.</param>
        /// <param name="entity">Entity to use for populating. Should never 
        /// be null.</param>
        protected override void PopulateParametersFromEntity(Database db, System.Data.Common.DbCommand command, 
            Author entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            // SiteId is an int but is sent with DbType.String; the database must convert it to the
            // procedure's siteId parameter type.
            db.AddInParameter(command, "siteId", DbType.String, entity.SiteId);
            db.AddInParameter(command, "firstName", DbType.String, entity.FirstName);
            db.AddInParameter(command, "lastName", DbType.String, entity.LastName);
            db.AddInParameter(command, "organization", DbType.String, entity.Organization);
            db.AddInParameter(command, "title", DbType.String, entity.Title);
            db.AddInParameter(command, "position", DbType.String, entity.Position);
            db.AddInParameter(command, "department", DbType.String, entity.Department);
            db.AddInParameter(command, "profileHtml", DbType.String, entity.ProfileHtml);
            db.AddInParameter(command, "hasImage", DbType.Boolean, entity.HasImage);
            db.AddInParameter(command, "email", DbType.String, entity.Email);
            // A null CountryId is passed as the nullable value and reaches the procedure as a
            // database null.
            db.AddInParameter(command, "countryId", DbType.Int32, entity.CountryId);
            db.AddInParameter(command, "degree", DbType.String, entity.Degree);
            db.AddInParameter(command, "speakerTitle", DbType.String, entity.SpeakerTitle);
            db.AddInParameter(command, "authorType", DbType.Int32, (int)entity.AuthorType);
        }
        
        /// <summary>
        /// Gets the authors operated by the given site.
        /// </summary>
        /// <param name="siteId">Site to get authors for.</param>
        /// <returns>List of authors.</returns>
        public AuthorCollection GetAuthors(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_GetAuthorsBySiteId");

            // setting in parameters
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            var authors = new AuthorCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Author author = new Author();
                    PopulateEntityFromReader(reader, author);
                    authors.Add(author);
                }
            }

            return authors;
        }

        /// <summary>
        /// Gets the authors of the given article.
        /// </summary>
        /// <param name="articleId">Article to get authors for.</param>
        /// <returns>List of authors.</returns>
        public AuthorCollection GetAuthorsByArticle(int articleId)
        {
            Database database = DatabaseFactory.CreateDatabase();
        System.Data.Common.DbCommand command = database.GetStoredProcCommand("publicArticle_GetAuthorsByArticleId");
            
            // setting in parameters
            database.AddInParameter(command, "articleId", DbType.Int32, articleId);
            var authors = new AuthorCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Author author = new Author();
                    PopulateEntityFromReader(reader, author);
                    authors.Add(author);
                }
            }

            return authors;
        }

        /// <summary>
        /// Deletes all authors in the given site. This should only be used in import process.
        /// </summary>
        /// <param name="siteId">Site id of the site to delete the authors for.</param>
        public void DeleteAuthors(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_DeleteAuthorBySiteIdList");
            
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // Deletes all authors of the site at once; intended only for the import path.
            database.ExecuteNonQuery(command);
        }

        /// <summary>
        /// Gets the authors operated by the given site with paging support.
        /// </summary>
        /// <param name="siteId">Site to get authors for.</param>
        /// <param name="startRowIndex">Start row index for paging.</param>
        /// <param name="endRowIndex">End row index for paging.</param>
        /// <returns>List of authors.</returns>
        public AuthorCollection GetAuthors(int siteId, int startRowIndex, int endRowIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_GetAuthorsBySiteIdStartRowIndexEndRowIndexList");

            // setting in parameters
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // Paging uses a row range, not a page index; for example rows 11 to 20 give the second
            // page of ten if the procedure treats both ends as inclusive.
            database.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
            database.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);

            // setting out parameters
            database.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

            var authors = new AuthorCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Author author = new Author();
                    PopulateEntityFromReader(reader, author);
                    authors.Add(author);
                }
            }

            // Read after the reader is disposed because output parameters are only filled then; a
            // null value would make the cast throw.
            authors.TotalCount = (int)database.GetParameterValue(command, "totalRowCount");

            return authors;
        }

        /// <summary>
        /// Gets the authors from the given site with the given values.
        /// </summary>
        /// <param name="siteId">Site id.</param>
        /// <param name="authorId">Author id filter.</param>
        /// <param name="firstName">First name filter.</param>
        /// <param name="lastName">Last name filter.</param>
        /// <param name="startRowIndex">Start row index for paging.</param>
        /// <param name="endRowIndex">End row index for paging.</param>
        /// <returns>List of authors.</returns>
        public AuthorCollection GetAuthorsByAuthorIdOrFirstNameOrLastName(int siteId, int? authorId, string firstName, 
            string lastName, int startRowIndex, int endRowIndex)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_GetAuthorsByAuthorIdOrFirstNameOrLastNameList");

            // setting in parameters
            database.AddInParameter(command, "siteId", DbType.Int32, siteId);
            // A null authorId is sent as a database null, so the procedure can skip that filter.
            database.AddInParameter(command, "authorId", DbType.Int32, authorId);
            database.AddInParameter(command, "firstName", DbType.String, firstName);
            database.AddInParameter(command, "lastName", DbType.String, lastName);
            database.AddInParameter(command, "startRowIndex", DbType.Int32, startRowIndex);
            database.AddInParameter(command, "endRowIndex", DbType.Int32, endRowIndex);

            // setting out parameters
            database.AddOutParameter(command, "totalRowCount", DbType.Int32, 4);

            var authors = new AuthorCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Author author = new Author();
                    PopulateEntityFromReader(reader, author);
                    authors.Add(author);
                }
            }

            authors.TotalCount = (int)database.GetParameterValue(command, "totalRowCount");

            return authors;
        }

        /// <summary>
        /// Gets the author information grouped by the given articles.
        /// </summary>
        /// <param name="articleIds">Article ids seperated with commas (,).</param>
        /// <returns>List containing author information of the given articles.</returns>
        public AuthorInformationCollection GetAuthorInformation(string articleIds)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand(
                "adminArticle_GetAuthorInformationsByArticleIdsList");
            
            // setting in parameters
            database.AddInParameter(command, "articleIds", DbType.String, articleIds);
            var infoList = new AuthorInformationCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    AuthorInformation info = new AuthorInformation();
                    Author author = new Author();
                    // The same row holds both the author columns and article_id, so one author can
                    // show up once per article that lists them.
                    PopulateEntityFromReader(reader, author);
                    info.Author = author;

                    info.ArticleId = reader.GetInt32("article_id");
                    infoList.Add(info);
                }
            }

            return infoList;
        }

        /// <summary>
        /// Gets the authors for the given email.
        /// </summary>
        /// <param name="email">Email of the author</param>
        /// <returns>List of authors.</returns>
        public AuthorCollection GetAuthors(string email)
        {
            Database database = DatabaseFactory.CreateDatabase();
            System.Data.Common.DbCommand command = database.GetStoredProcCommand("adminArticle_GetAuthorByEmail");
            
            // setting in parameters
            database.AddInParameter(command, "authorEmail", DbType.String, email);
            var authors = new AuthorCollection();
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    Author author = new Author();
                    PopulateEntityFromReader(reader, author);
                    authors.Add(author);
                }
            }

            return authors;
        }

        #endregion
    }
}
