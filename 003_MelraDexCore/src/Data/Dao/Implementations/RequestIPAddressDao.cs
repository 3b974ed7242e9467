/*
 * Maps IP address records between stored procedures and RequestIPAddress entities, for single
 * lookups, filtered lists, paged lists and an address-keyed dictionary. The four procedure-name
 * overrides and the two populate overrides plug into the BaseDao base class. Every query method
 * here also reuses PopulateEntityFromReader, so each row is mapped the same way whatever procedure
 * returned it. Each query method builds its own Database and stored-procedure command, walks a
 * NullableDataReader inside a using block, and returns a new object. The paged methods also read a
 * totalCount output parameter once the reader has been closed. No state is kept in fields between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Dao.Interfaces;

namespace MelraDex.Core.Data.Dao.Implementations
{
    [MelraDex.Core.Interception.Interceptor(typeof(MelraDex.Core.Caching.CachingInterceptor))]
    public sealed class RequestIPAddressDao : BaseDao<RequestIPAddress>, IRequestIPAddressDao
    {
        /// <summary>
        /// These four overrides give the BaseDao base class the stored procedure names for delete,
        /// insert, update and single-row select of a RequestIPAddress. They are constant strings.
        /// </summary>
        protected override string DeleteStoredProcedureName
        {
            get { return "adminSpiderManagement_DeleteIpAddress"; }
        }

        protected override string InsertStoredProcedureName
        {
            get { return "adminSpiderManagement_AddIpAddress"; }
        }

        protected override string UpdateStoredProcedureName
        {
            get { return "adminSpiderManagement_UpdateIpAddress"; }
        }

        protected override string SelectStoredProcedureName
        {
            get { return "adminSpiderManagement_GetIpAddressDetail"; }
        }

        /// <summary>
        /// Maps one result row onto an existing entity. The base call runs first, then the
        /// IP-specific columns are read by name, so any procedure whose rows pass through here must
        /// return all eight of these columns.
        /// </summary>
        protected override void PopulateEntityFromReader(NullableDataReader reader, RequestIPAddress entity)
        {
            base.PopulateEntityFromReader(reader, entity);

            entity.IPAddress = reader.GetString("ip_address");
            entity.IPNumeric = reader.GetInt64("ip_numeric");
            // The group id is read as nullable, so an address can come back with no group.
            entity.RequestIPGroupId = reader.GetNullableInt32("ip_group_id");
            // The integer is cast straight to the enum. C# does not check that the value is a
            // defined BlockedStatus member, so an unknown number from the database is kept as it
            // is.
            entity.BlockedStatus = (BlockedStatus)reader.GetInt32("blocked_status");
            entity.Description = reader.GetString("description");
            entity.Country = reader.GetString("country");
            entity.Owner = reader.GetString("owner");
            entity.AccessCode = reader.GetString("access_code");
        }

        /// <summary>
        /// Adds the entity's values as named input parameters after the base parameters. The names
        /// must match the parameters of the procedure that receives this command.
        /// </summary>
        protected override void PopulateParametersFromEntity(Database db, DbCommand command, RequestIPAddress entity)
        {
            base.PopulateParametersFromEntity(db, command, entity);

            db.AddInParameter(command, "ipAddress", DbType.String, entity.IPAddress);
            db.AddInParameter(command, "ipNumeric", DbType.Int64, entity.IPNumeric);
            // RequestIPGroupId is nullable; when it has no value, the parameter value is null.
            db.AddInParameter(command, "requestIpGroupId", DbType.Int32, entity.RequestIPGroupId);
            db.AddInParameter(command, "blocked", DbType.Int32, entity.BlockedStatus);
            db.AddInParameter(command, "description", DbType.String, entity.Description);
            db.AddInParameter(command, "country", DbType.String, entity.Country);
            db.AddInParameter(command, "owner", DbType.String, entity.Owner);
            db.AddInParameter(command, "accessCode", DbType.String, entity.AccessCode);
        }

        /// <summary>
        /// Get IP address collection by blocked type
        /// </summary>
        public IPAddressCollection GetIPCollectionByType(BlockedStatus blockedStatus)
        {
            // Each query method creates a Database from the default configuration rather than
            // holding one in a field, so no connection state is shared between calls.
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetIPAddressByType");        
            // The enum is cast to int so the parameter carries its numeric value, matching the
            // Int32 type and the integer that PopulateEntityFromReader reads back.
            db.AddInParameter(command, "blocked", DbType.Int32, (int)blockedStatus);
             
            // When the procedure returns no rows, the result is an empty collection, not null.
            IPAddressCollection ipAddressCollection = new IPAddressCollection();
            // The using block disposes the reader when the loop ends, even if mapping a row
            // throws.
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    // A new entity is made for each row, so items in the collection never share an
                    // instance.
                    RequestIPAddress ipAddress = new RequestIPAddress();
                    PopulateEntityFromReader(reader, ipAddress);
                    ipAddressCollection.Add(ipAddress);
                }
            }
            return ipAddressCollection;
        }        

        /// <summary>
        /// Get IP address collection by group
        /// </summary>
        public IPAddressCollection GetIPCollectionByGroup(int groupId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetIPAddressByGroup");
            // Only the group id filters the rows; their order is whatever the procedure returns.
            db.AddInParameter(command, "groupId", DbType.Int32, groupId);

            IPAddressCollection ipAddressCollection = new IPAddressCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RequestIPAddress ipAddress = new RequestIPAddress();
                    PopulateEntityFromReader(reader, ipAddress);
                    ipAddressCollection.Add(ipAddress);
                }
            }
            return ipAddressCollection;
        }
    
        /// <summary>
        /// Returns one page of a group's addresses. The sort column and direction are passed
        /// through as strings for the procedure to interpret, and TotalCount receives the count
        /// across all pages.
        /// </summary>
        public IPAddressCollection GetIPCollectionByGroupWithPagingSorting(int groupId, int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetIPAddressByGroupWithPagingSorting");
            db.AddInParameter(command, "groupId", DbType.Int32, groupId);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            // The procedure fills this output parameter with the number of matching rows across
            // all pages, which the page rows alone cannot give.
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            IPAddressCollection ipAddressCollection = new IPAddressCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RequestIPAddress ipAddress = new RequestIPAddress();
                    PopulateEntityFromReader(reader, ipAddress);
                    ipAddressCollection.Add(ipAddress);
                }
            }

            // Read after the using block, since ADO.NET output parameter values are generally
            // available only once the reader has been closed. If the procedure leaves the value as
            // DBNull, this unboxing cast throws InvalidCastException.
            ipAddressCollection.TotalCount = (int)db.GetParameterValue(command, "totalCount");            
            return ipAddressCollection;
        }

        /// <summary>
        /// Same flow as the sorting variant but without sort inputs, so ordering is left entirely
        /// to the procedure.
        /// </summary>
        public IPAddressCollection GetIPCollectionByGroupWithPaging(int groupId, int pageSize, int pageIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetIPAddressByGroupWithPaging");
            db.AddInParameter(command, "groupId", DbType.Int32, groupId);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            IPAddressCollection ipAddressCollection = new IPAddressCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RequestIPAddress ipAddress = new RequestIPAddress();
                    PopulateEntityFromReader(reader, ipAddress);
                    ipAddressCollection.Add(ipAddress);
                }
            }

            ipAddressCollection.TotalCount = (int)db.GetParameterValue(command, "totalCount");
            return ipAddressCollection;
        }

        /// <summary>
        /// Get all blocked IP addresses
        /// </summary>
        public Dictionary<string, RequestIPAddress> GetRequestIPAddresses()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetIPAddressList");

            // Keys the results by the IPAddress string for direct lookup by address.
            // Dictionary.Add throws ArgumentException when two rows share an address and
            // ArgumentNullException when an address is null, so the procedure must return unique,
            // non-null addresses.
            Dictionary<string, RequestIPAddress> ipAddressCollection = new Dictionary<string, RequestIPAddress>();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RequestIPAddress ipAddress = new RequestIPAddress();
                    PopulateEntityFromReader(reader, ipAddress);
                    ipAddressCollection.Add(ipAddress.IPAddress, ipAddress);
                }
            }
            return ipAddressCollection;
        }

        /// <summary>
        /// Runs a parameterless procedure with no paging, so every returned row is loaded into
        /// memory at once.
        /// </summary>
        public IPAddressCollection GetAllIPAddresses()
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetAllIPAddresses");

            IPAddressCollection ipAddressCollection = new IPAddressCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RequestIPAddress ipAddress = new RequestIPAddress();
                    PopulateEntityFromReader(reader, ipAddress);
                    ipAddressCollection.Add(ipAddress);
                }
            }
            return ipAddressCollection;
        }

        /// <summary>
        /// Pages addresses from a procedure that takes no group filter; sort inputs and totalCount
        /// work as in GetIPCollectionByGroupWithPagingSorting.
        /// </summary>
        public IPAddressCollection GetIPCollectionUngrouped(int pageSize, int pageIndex, string sortBy, string sortOrder)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetUngroupedIPAddressList");

            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddInParameter(command, "sortBy", DbType.String, sortBy);
            db.AddInParameter(command, "sortOrder", DbType.String, sortOrder);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            IPAddressCollection ipAddressCollection = new IPAddressCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RequestIPAddress ipAddress = new RequestIPAddress();
                    PopulateEntityFromReader(reader, ipAddress);
                    ipAddressCollection.Add(ipAddress);
                }
            }

            // As in the other paged methods, the total is read only after the reader is disposed,
            // and a DBNull value makes the cast throw.
            ipAddressCollection.TotalCount = (int)db.GetParameterValue(command, "totalCount");

            return ipAddressCollection;
        }

        /// <summary>
        /// Like GetIPCollectionUngrouped but with no sort inputs, so row order comes from the
        /// procedure.
        /// </summary>
        public IPAddressCollection GetIPCollectionUngroupedWithPaging(int pageSize, int pageIndex)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetUngroupedIPListWithPaging");

            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);

            IPAddressCollection ipAddressCollection = new IPAddressCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    RequestIPAddress ipAddress = new RequestIPAddress();
                    PopulateEntityFromReader(reader, ipAddress);
                    ipAddressCollection.Add(ipAddress);
                }
            }

            ipAddressCollection.TotalCount = (int)db.GetParameterValue(command, "totalCount");
            return ipAddressCollection;
        }


        /// <summary>
        /// Returns null, not an empty entity, when the procedure yields no row. Only the first row
        /// is mapped; any further rows are ignored.
        /// </summary>
        public RequestIPAddress GetRequestIPAddress(string ip)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetIPAddressByIPDetail");
            db.AddInParameter(command, "ip", DbType.String, ip);

            RequestIPAddress requestIPAddress = null;
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                if (reader.Read())
                {
                    requestIPAddress = new RequestIPAddress();
                    PopulateEntityFromReader(reader, requestIPAddress);
                }
            }
            return requestIPAddress;
        }

        /// <summary>
        /// Combines filters by blocked status, group, date range, address text and numeric address,
        /// and returns one page plus the total match count.
        /// </summary>
        public IPAddressCollection GetIPCollectionByStatusDateGroupWithPaging(BlockedStatus blockedStatus, int ipGroupId, DateTime? startDate, DateTime? endDate, int pageIndex, int pageSize, string ipAddress, long ipNumeric)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand command = db.GetStoredProcCommand("adminSpiderManagement_GetIPCollectionByStatusDateGroupWithPaging");
            db.AddInParameter(command, "groupId", DbType.Int32, ipGroupId);
            db.AddInParameter(command, "blockedStatus", DbType.Int32, (int)blockedStatus);
            // startDate and endDate are nullable, so either bound can be sent without a value for
            // the procedure to handle.
            db.AddInParameter(command, "startDate", DbType.DateTime, startDate);
            db.AddInParameter(command, "endDate", DbType.DateTime, endDate);
            db.AddInParameter(command, "pageSize", DbType.Int32, pageSize);
            db.AddInParameter(command, "pageIndex", DbType.Int32, pageIndex);
            db.AddOutParameter(command, "totalCount", DbType.Int32, 0);
            // An empty string is turned into null, so "" and null reach the procedure as the same
            // value.
            db.AddInParameter(command, "ipaddress", DbType.String, string.IsNullOrEmpty(ipAddress) ? null : ipAddress);
            // ipNumeric is a plain long and is always sent, including when it is 0.
            db.AddInParameter(command, "ipnumeric", DbType.Int64, ipNumeric);
        
            IPAddressCollection ipAddressCollection = new IPAddressCollection();
            using (NullableDataReader reader = new NullableDataReader(db.ExecuteReader(command)))
            {
                while (reader.Read())
                {
                    // The row entity is named ip because ipAddress is already taken by the string
                    // parameter.
                    RequestIPAddress ip = new RequestIPAddress();
                    PopulateEntityFromReader(reader, ip);
                    ipAddressCollection.Add(ip);
                }
            }

            // The total is read after the reader is closed. A DBNull value would make the cast
            // throw.
            ipAddressCollection.TotalCount = (int)db.GetParameterValue(command, "totalCount");
            return ipAddressCollection;
        }
    }
}
