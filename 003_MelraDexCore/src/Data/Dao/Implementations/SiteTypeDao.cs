/*
 * Maps site type rows to SiteType entities for the base DAO's procedures, which are named by the
 * four overrides. Beyond what the base handles, the only field is the name. It is read from the
 * site_type column and written through the siteType parameter. GetSiteTypeList reads every row of
 * the list procedure into a collection.
 */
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
    public sealed class SiteTypeDao : BaseDao<SiteType>, ISiteTypeDao
    {
        #region Fields and Proporties

        #region StoredProcedures

        /// <summary>
        /// Each of these names must match a stored procedure in the database; this class never uses
        /// them directly, because they are handed to the base class.
        /// </summary>
        protected override string InsertStoredProcedureName
        {
            get { return "adminPlatform_AddSiteType"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "publicPlatform_GetSiteTypeDetail"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminPlatform_UpdateSiteType"; }
        }

        protected override string DeleteStoredProcedureName
        {
            get { return "adminPlatform_DeleteSiteType"; }
        }

        #endregion StoredProcedures

        #endregion Fields and Proporties

        #region Fill

        #region PopulateEntityFromReader

        /// <summary>
        /// The base call comes first, so base-owned fields are filled before the name.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, SiteType entity)
        {
            base.PopulateEntityFromReader(reader, entity);
            entity.SiteTypeName = reader.GetString("site_type");
        }

        #endregion PopulateEntityFromReader

        #region PopulateParametersFromEntity

        protected override void PopulateParametersFromEntity(Database db, DbCommand command, SiteType entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "siteType", DbType.String, entity.SiteTypeName);
        }

        #endregion PopulateParametersFromEntity

        #endregion Fill

        #region custom methods
        /// <summary>
        /// Returns an empty collection rather than null when there are no rows; the using block
        /// closes the reader even if populating a row throws.
        /// </summary>
        public SiteTypeCollection GetSiteTypeList()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("publicPlatform_GetSiteTypeList");
            SiteTypeCollection col = new SiteTypeCollection();

            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    SiteType item = new SiteType();
                    PopulateEntityFromReader(reader, item);
                    col.Add(item);
                }
            }

            return col;
        }
        #endregion custom methods
    }
}
