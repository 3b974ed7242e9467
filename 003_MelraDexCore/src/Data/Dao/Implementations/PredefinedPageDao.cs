/*
 * Maps predefined page records between stored procedures and PredefinedPage entities. The four
 * procedure-name overrides and the two Populate overrides plug into BaseDao, and each Populate
 * override calls the BaseDao version first before handling the page name. The three public query
 * methods each create a database from DatabaseFactory and run one stored procedure. They then map
 * rows through PopulateEntityFromReader, so listed, site-filtered and looked-up pages are filled
 * exactly like records read through the inherited operations.
 */
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class PredefinedPageDao : BaseDao<PredefinedPage>, IPredefinedPageDao
    {
        /// <summary>
        /// Procedure names handed to BaseDao for the inherited insert, select, update and delete; a
        /// rename on the database side must be mirrored in these four properties.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddPredefinedPage"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetPredefinedPageDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdatePredefinedPage"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeletePredefinedPage"; }
        }

        /// <summary>
        /// The base call runs first, so whatever BaseDao maps from the row is set before page_name;
        /// every read method in this class relies on this one mapping.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PredefinedPage entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.Name = reader.GetString("page_name");
        }

        /// <summary>
        /// Appends pageName after the base parameters; the name must match the one declared by the
        /// add and update procedures.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PredefinedPage entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "pageName", DbType.String, entity.Name);
        }

        public PredefinedPageCollection GetAllPredefinedPages()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetPredefinedPageList");

            // Returned as an empty collection, never null, when the procedure yields no rows.
            PredefinedPageCollection predefinedPages = new PredefinedPageCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                // Each row gets a fresh entity, so no values carry over from one page to the next.
                while (reader.Read())
                {
                    PredefinedPage predefinedPage = new PredefinedPage();
                    PopulateEntityFromReader(reader, predefinedPage);
                    predefinedPages.Add(predefinedPage);
                }
            }
            return predefinedPages;
        }

        public PredefinedPageCollection GetPredefinedPagesForSite(int siteId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetPredefinedPageForSiteList");

            // siteId is the only filter sent; which pages count as belonging to a site is decided
            // inside the procedure.
            db.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

            PredefinedPageCollection predefinedPages = new PredefinedPageCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    PredefinedPage predefinedPage = new PredefinedPage();
                    PopulateEntityFromReader(reader, predefinedPage);
                    predefinedPages.Add(predefinedPage);
                }
            }
            return predefinedPages;
        }

        public PredefinedPage GetPredefinedPage(string pageName)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("adminPlatform_GetPredefinedPageByName");

            db.AddInParameter(dbCommand, "pageName", DbType.String, pageName);

            // Stays null when no page has this name, so callers must test the result for null.
            PredefinedPage predefinedPage = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                // Only the first row is read; any further rows returned for the same name are
                // ignored.
                if (reader.Read())
                {
                    predefinedPage = new PredefinedPage();
                    PopulateEntityFromReader(reader, predefinedPage);
                }
            }

            return predefinedPage;
        }
    }
}
