/*
 * Extends Enterprise Library's SqlDatabase so that SqlException from its execute calls is replaced
 * by the exception ExceptionHelper.CreateDataException builds. Each of the eight overrides calls
 * the matching base method unchanged and catches only SqlException; other exceptions pass through
 * as thrown. The assembler lets Enterprise Library configuration create this class from a
 * connection string.
 */
using System.Configuration;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Practices.EnterpriseLibrary.Data.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using System.Data;

namespace MelraDex.Core.Data
{
	/// <summary>
	/// Tells Enterprise Library to build this type through SqlServerDatabaseAssembler when
	/// configuration names it.
	/// </summary>
	[DatabaseAssembler(typeof (SqlServerDatabaseAssembler))]
	public class SqlServerDatabase : SqlDatabase
	{

	    public SqlServerDatabase(string connectionString)
            : base(connectionString)
	    {
	        
	    }

	    /// <summary>
	    /// The command runs exactly as in the base class. A SqlException is replaced by a newly
	    /// thrown exception rather than rethrown.
	    /// </summary>
	    public override int ExecuteNonQuery(DbCommand command)
        {
            try
            {
                return base.ExecuteNonQuery(command);
            }
            catch (SqlException ex)
            {
                throw ExceptionHelper.CreateDataException(ex);
            }
        }

        /// <summary>
        /// Same pattern for commands run on the caller's transaction.
        /// </summary>
        public override int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            try
            {
                return base.ExecuteNonQuery(command, transaction);
            }
            catch (SqlException ex)
            {
                throw ExceptionHelper.CreateDataException(ex);
            }
        }

        /// <summary>
        /// Only failures during execution are translated. Errors raised later while reading rows
        /// from the returned reader are not caught here.
        /// </summary>
        public override IDataReader ExecuteReader(DbCommand command)
        {
            try
            {
                return base.ExecuteReader(command);
            }
            catch (SqlException ex)
            {
                throw ExceptionHelper.CreateDataException(ex);
            }
        }

        public override IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            try
            {
                return base.ExecuteReader(command, transaction);
            }
            catch (SqlException ex)
            {
                throw ExceptionHelper.CreateDataException(ex);
            }
        }

        public override object ExecuteScalar(DbCommand command)
        {
            try
            {
                return base.ExecuteScalar(command);
            }
            catch (SqlException ex)
            {
                throw ExceptionHelper.CreateDataException(ex);
            }
        }

        public override object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            try
            {
                return base.ExecuteScalar(command, transaction);
            }
            catch (SqlException ex)
            {
                throw ExceptionHelper.CreateDataException(ex);
            }
        }

        public override DataSet ExecuteDataSet(DbCommand command)
        {
            try
            {
                return base.ExecuteDataSet(command);
            }
            catch (SqlException ex)
            {
                throw ExceptionHelper.CreateDataException(ex);
            }
        }

        public override DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {
            try
            {
                return base.ExecuteDataSet(command, transaction);
            }
            catch (SqlException ex)
            {
                throw ExceptionHelper.CreateDataException(ex);
            }
        }

	}

	
	public class SqlServerDatabaseAssembler : IDatabaseAssembler
	{
		/// <summary>
		/// Uses only the connection string; name and configurationSource are ignored.
		/// </summary>
		public Database Assemble(string name, ConnectionStringSettings connectionStringSettings, 
			IConfigurationSource configurationSource)
		{
			return new SqlServerDatabase(connectionStringSettings.ConnectionString);
		}
	}
}
