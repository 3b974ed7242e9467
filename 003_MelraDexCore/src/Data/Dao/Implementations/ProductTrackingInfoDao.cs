/*
 * Writes product tracking records through an insert procedure only. InsertStoredProcedureName is
 * the only procedure name with a value; the other three are getter-only auto-properties that are
 * never assigned in this class, so they yield null. No reader mapping is overridden, so this class
 * only writes entities and never reads them back.
 */
#region Using Directives

using System;
using MelraDex.Core.Data;
using MelraDex.Core.Data.Entities;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;
using MelraDex.Core.Data.Dao.Interfaces;
using MelraDex.Core.Data.Collections;
using System.Data;
using MelraDex.Core.Interception;
using MelraDex.Core.Caching;

#endregion

namespace MelraDex.Core.Data.Dao.Implementations
{
    public class ProductTrackingInfoDao : BaseDao<ProductTrackingInfo>, IProductTrackingInfo
    {
        #region Overriden Methods

        protected override string InsertStoredProcedureName
        {
            get { return "publicProductTracking_AddProductTrackingInfo"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get;
        }

        protected override string SelectStoredProcedureName
        {
            get;
        }
        protected override string DeleteStoredProcedureName
        {
            get;
        }

       

        /// <summary>
        /// Sends the base parameters plus eleven tracking values. Two procedure parameter names
        /// differ from their property names: IsoCode goes out as countryCode and IpAddress as ip,
        /// so renaming either side needs care.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, ProductTrackingInfo entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);
            db.AddInParameter(command, "productId", DbType.Int32, entity.ProductId);
            db.AddInParameter(command, "categoryId", DbType.Int32, entity.CategoryId);
            db.AddInParameter(command, "actionId", DbType.Int32, entity.ActionId);
            db.AddInParameter(command, "vendorId", DbType.Int32, entity.VendorId);
            db.AddInParameter(command, "countryCode", DbType.String, entity.IsoCode);
            db.AddInParameter(command, "source", DbType.String, entity.Source);
            db.AddInParameter(command, "userId", DbType.Int32, entity.UserId);
            db.AddInParameter(command, "userAgentName", DbType.String, entity.UserAgentName);
            db.AddInParameter(command, "ip", DbType.String, entity.IpAddress);
            db.AddInParameter(command, "userLanguages", DbType.String, entity.UserLanguages);
            db.AddInParameter(command, "referringUrl", DbType.String, entity.ReferringUrl);
        }
        #endregion


    }
}
