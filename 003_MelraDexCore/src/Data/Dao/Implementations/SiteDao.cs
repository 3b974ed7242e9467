/*
 * Maps site rows to Site entities and back for the base DAO, which runs the create, read, update
 * and delete stored procedures named by the four overrides. Reading and writing both run the base
 * step first and then handle the site columns and parameters. The three list methods each get a
 * database from DatabaseFactory and run one stored procedure without parameters. They build every
 * row through the same PopulateEntityFromReader, so a column change there reaches all of them.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using MelraDex.Core.Caching;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Interception;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [Interceptor(typeof(CachingInterceptor))]
    public sealed class SiteDao : BaseDao<Site>, ISiteDao
    {
        #region Fields and Proporties
        #region StoredProcedures

        /// <summary>
        /// Each of these names must match a stored procedure in the database exactly; this class
        /// never uses them directly, because they are handed to the base class.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddSite"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetSiteDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateSite"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteSite"; }
        }

        #endregion StoredProcedures
        #endregion Fields and Proporties

        #region Fill
        #region PopulateEntityFromReader
        /// <summary>
        /// The base call comes first, so base fields are filled before the site fields; homepage_id
        /// is the only column read with a nullable getter, matching the optional HomepageId.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, Site entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.Name = reader.GetString("site_name");
            entity.HomepageId = reader.GetNullableInt32("homepage_id");
            entity.Theme = reader.GetString("theme_name");
            entity.MediaUrl = reader.GetString("media_url");
            entity.HeaderImage = reader.GetString("header_image");
            entity.SiteTypeId = reader.GetInt32("site_type_id");
            entity.Code = reader.GetString("code");
            entity.IsHttps = reader.GetBoolean("is_https");
        }

        #endregion PopulateEntityFromReader

        #region PopulateParametersFromEntity

        /// <summary>
        /// Parameter names must match those declared by the procedures this command targets; the
        /// set mirrors the columns read in PopulateEntityFromReader, so adding a site field means
        /// editing both methods.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, Site entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "siteName", DbType.String, entity.Name);
            db.AddInParameter(command, "homepageId", DbType.Int32, entity.HomepageId);
            db.AddInParameter(command, "themeName", DbType.String, entity.Theme);
            db.AddInParameter(command, "mediaUrl", DbType.String, entity.MediaUrl);
            db.AddInParameter(command, "headerImage", DbType.String, entity.HeaderImage);
            db.AddInParameter(command, "siteTypeId", DbType.Int32, entity.SiteTypeId);
            db.AddInParameter(command, "code", DbType.String, entity.Code);
            db.AddInParameter(command, "isHttps", DbType.Boolean, entity.IsHttps);
        }

        #endregion PopulateParametersFromEntity

        #endregion Fill

        #region custom methods
        /// <summary>
        /// Returns an empty collection, not null, when the procedure yields no rows; the using
        /// block disposes the reader even if populating a row throws.
        /// </summary>
        public SiteCollection SelectAll()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetSiteList");
            SiteCollection col = new SiteCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Site item = new Site();
                    PopulateEntityFromReader(reader, item);
                    col.Add(item);
                }

            }

            return col;
        }

        /// <summary>
        /// Uses the same list procedure as SelectAll but keys each site by Id; the override above
        /// does not set Id, so the key depends on the base population.
        /// </summary>
        public Dictionary<int, Site> GetSitesDictionary()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetSiteList");
            Dictionary<int, Site> dic = new Dictionary<int, Site>();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Site item = new Site();
                    PopulateEntityFromReader(reader, item);
                    // Indexer assignment rather than Add: if two rows share an Id, the later row
                    // replaces the earlier one instead of throwing.
                    dic[item.Id] = item;
                }
            }

            return dic;
        }

        /// <summary>
        /// Differs from SelectAll only in the procedure it calls; no sorting is done here, so any
        /// order comes from that procedure.
        /// </summary>
        public SiteCollection GetSitesSorted()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetSiteListSorted");
            SiteCollection col = new SiteCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    Site item = new Site();
                    PopulateEntityFromReader(reader, item);
                    col.Add(item);
                }
            }

            return col;
        }

        #endregion custom methods
    }
}
