/*
 * Records and queries page click-throughs for analytics. Each click-through holds site, url and
 * vendor ids, a timestamp, and the visitor IP both as text and as a 64-bit number. Inserts and
 * single selects go through the inherited BaseDao operations using the procedure names given here,
 * while the delete and update name properties throw NotImplementedException. Vendor reports come
 * from a date-range list procedure, and site cleanup runs a separate delete-by-site procedure. The
 * class is sealed, so subclasses cannot change these mappings.
 */
#region Using Directives

using System;
using System.Text;
using System.Data;
using System.Data.Common;

using Microsoft.Practices.EnterpriseLibrary.Data;


using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
    public sealed class PageClickThroughDao : BaseDao<PageClickThrough>, IPageClickThroughDao, IDao<PageClickThrough>
    {
        protected override string InsertStoredProcedureName
        {
            get
            {
                return "publicAnalytics_AddPageClickThroughs";
            }
        }

        protected override string SelectStoredProcedureName
        {
            get
            {
                return "publicAnalytics_GetPageClickThrough";
            }
        }

        /// <summary>
        /// Throws on access, so single-row delete and update through the base class are
        /// unavailable; click-throughs are removed only by site, through
        /// DeletePageClickThroughList.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { throw new NotImplementedException(); }
        }

        protected override string UpdateStoredProcedureName
        {
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Calls the base mapping first, then copies the six click-through columns; both ip and
        /// ip_numeric are loaded, so callers can use either form of the address.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, PageClickThrough entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.SiteId = reader.GetInt32("site_id");
            entity.UrlId = reader.GetInt32("url_id");
            entity.VendorId = reader.GetInt32("vendor_id");
            entity.Timestamp = reader.GetDateTime("time_stamp");
            entity.IP = reader.GetString("ip");
            entity.IPNumeric = reader.GetInt64("ip_numeric");
        }

        /// <summary>
        /// Binds the entity values with snake_case parameter names, unlike the camelCase names used
        /// by the custom methods below; these must match the insert procedure.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, PageClickThrough entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "site_id", DbType.Int32, entity.SiteId);
            db.AddInParameter(command, "url_id", DbType.Int32, entity.UrlId);
            db.AddInParameter(command, "vendor_id", DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "ip", DbType.String, entity.IP);
            db.AddInParameter(command, "ip_numeric", DbType.Int64, entity.IPNumeric);
        }


        /// <summary>
        /// Converts both bounds with ToShortDateString before binding them as DateTime parameters.
        /// Any time of day is therefore dropped, and the text follows the current culture's short
        /// date format. Returns an empty collection when no clicks match the vendor and range.
        /// </summary>
        public PageClickThroughCollection GetPageClickThroughListByVendorAndDateRange(
            int vendorId, DateTime fromDate, DateTime toDate)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("publicAnalytics_GetPageClickThroughListByDateRangeByVendor");

            database.AddInParameter(dbCommand, "vendorId", DbType.Int32, vendorId);
            database.AddInParameter(dbCommand, "fromDate", DbType.DateTime, fromDate.ToShortDateString());
            database.AddInParameter(dbCommand, "todate", DbType.DateTime, toDate.ToShortDateString());

            PageClickThroughCollection collection = new PageClickThroughCollection();

            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    PageClickThrough entity = new PageClickThrough();
                    this.PopulateEntityFromReader(reader, entity);

                    collection.Add(entity);
                }
            }

            return collection;
        }


        /// <summary>
        /// Deletes the click-throughs the procedure links to siteId; it returns nothing, so the
        /// caller gets no signal when no rows match.
        /// </summary>
        public void DeletePageClickThroughList(int siteId)
        {
            Database database = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = database.GetStoredProcCommand("adminAnalytics_DeletePageClickthroughsBySiteIdList");

            database.AddInParameter(dbCommand, "siteId", DbType.Int32, siteId);

            database.ExecuteNonQuery(dbCommand);
        }
    }
}
