/*
 * Maps article section parameters to and from stored procedures, supplying only the procedure
 * names and the column and parameter mapping for the base class's single-row operations, with no
 * queries of its own.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class ArticleSectionParameterDao : BaseDao<ArticleSectionParameter>
    {
        protected override string InsertStoredProcedureName
        {
            get { return "adminArticle_AddArticleSectionParameter"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicArticle_GetArticleSectionParameterDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminArticle_UpdateArticleSectionParameter"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminArticle_DeleteArticleSectionParameter"; }
        }

        protected override void PopulateEntityFromReader(NullableDataReader reader, ArticleSectionParameter entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.ArticleSectionId = reader.GetInt32("article_section_id");
            // The stored integer id is cast straight to ParameterType; a C# enum cast accepts any
            // integer, so an id with no matching enum member still loads without error.
            entity.ParameterType = (ParameterType)reader.GetInt32("parameter_type_id");
            entity.ArticleSectionParameterValue = reader.GetString("article_section_parameter_value");
        }

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ArticleSectionParameter entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "articleSectionId", DbType.Int32, entity.ArticleSectionId);
            // Written back as the enum's integer value, the inverse of the cast above, so a row
            // keeps the same id when it is read and then saved.
            db.AddInParameter(command, "parameterTypeId", DbType.Int32, (int)entity.ParameterType);
            db.AddInParameter(command, "articleSectionParameterValue", DbType.String, entity.ArticleSectionParameterValue);
        }
    }
}
