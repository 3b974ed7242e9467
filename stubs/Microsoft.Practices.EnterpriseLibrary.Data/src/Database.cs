// Stand-in for Enterprise Library Data Access (Microsoft.Practices.EnterpriseLibrary.Data): the Database
// base class, a thin working layer over an ADO.NET DbProviderFactory. Written from this project's calls
// (stored procedure commands, in/out parameters, ExecuteReader/NonQuery/Scalar/DataSet); see README stubs/.
//
// Connections: a call without a transaction opens its own connection and closes it when done
// (ExecuteReader closes it when the reader is closed). Inside an ambient System.Transactions
// transaction (TransactionScope) all calls of one database share one connection per transaction,
// closed when the transaction completes, so the scope stays a single local transaction.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Transactions;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    /// <summary>
    /// Builds stored-procedure commands and their parameters, each name passing through
    /// BuildParameterName so a subclass can adapt it, then runs them in one of three ways: on a
    /// caller's DbTransaction, whose connection the command takes; on the connection shared inside
    /// the ambient transaction, kept in a static table keyed by transaction and then by connection
    /// string, and disposed by the TransactionCompleted handler; or on a connection of its own from
    /// OpenConnection.
    /// </summary>
    public abstract class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory dbProviderFactory;

        protected Database(string connectionString, DbProviderFactory dbProviderFactory)
        {
            if (string.IsNullOrEmpty(connectionString))
                throw new ArgumentException("The connection string is empty.", "connectionString");
            if (dbProviderFactory == null)
                throw new ArgumentNullException("dbProviderFactory");

            this.connectionString = connectionString;
            this.dbProviderFactory = dbProviderFactory;
        }

        public string ConnectionString
        {
            get { return connectionString; }
        }

        public DbProviderFactory DbProviderFactory
        {
            get { return dbProviderFactory; }
        }

        /// <summary>A new, closed connection to this database.</summary>
        public virtual DbConnection CreateConnection()
        {
            DbConnection connection = dbProviderFactory.CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }

        public virtual DbCommand GetStoredProcCommand(string storedProcedureName)
        {
            if (string.IsNullOrEmpty(storedProcedureName))
                throw new ArgumentException("The stored procedure name is empty.", "storedProcedureName");

            DbCommand command = dbProviderFactory.CreateCommand();
            command.CommandType = CommandType.StoredProcedure;
            command.CommandText = storedProcedureName;
            return command;
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input, null);
        }

        public void AddInParameter(DbCommand command, string name, DbType dbType, object value)
        {
            AddParameter(command, name, dbType, 0, ParameterDirection.Input, value);
        }

        public void AddOutParameter(DbCommand command, string name, DbType dbType, int size)
        {
            AddParameter(command, name, dbType, size, ParameterDirection.Output, null);
        }

        public virtual object GetParameterValue(DbCommand command, string name)
        {
            return command.Parameters[BuildParameterName(name)].Value;
        }

        public virtual void SetParameterValue(DbCommand command, string parameterName, object value)
        {
            command.Parameters[BuildParameterName(parameterName)].Value = value ?? DBNull.Value;
        }

        /// <summary>
        /// The parameter name as the provider wants it; the generic form leaves it unchanged
        /// (MySqlConnector matches "name" and "@name" alike).
        /// </summary>
        public virtual string BuildParameterName(string name)
        {
            return name;
        }

        protected virtual void AddParameter(DbCommand command, string name, DbType dbType, int size,
            ParameterDirection direction, object value)
        {
            DbParameter parameter = command.CreateParameter();
            parameter.ParameterName = BuildParameterName(name);
            parameter.DbType = dbType;
            parameter.Size = size;
            parameter.Direction = direction;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
        }

        #region Execute

        public virtual IDataReader ExecuteReader(DbCommand command)
        {
            DbConnection shared = GetTransactionConnection();
            if (shared != null)
            {
                command.Connection = shared;
                return command.ExecuteReader();
            }

            DbConnection connection = OpenConnection();
            try
            {
                command.Connection = connection;
                return command.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch
            {
                connection.Dispose();
                throw;
            }
        }

        public virtual IDataReader ExecuteReader(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return command.ExecuteReader();
        }

        public virtual int ExecuteNonQuery(DbCommand command)
        {
            return WithConnection(command, c => c.ExecuteNonQuery());
        }

        public virtual int ExecuteNonQuery(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return command.ExecuteNonQuery();
        }

        public virtual object ExecuteScalar(DbCommand command)
        {
            return WithConnection(command, c => c.ExecuteScalar());
        }

        public virtual object ExecuteScalar(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return command.ExecuteScalar();
        }

        public virtual DataSet ExecuteDataSet(DbCommand command)
        {
            return WithConnection(command, Fill);
        }

        public virtual DataSet ExecuteDataSet(DbCommand command, DbTransaction transaction)
        {
            PrepareCommand(command, transaction);
            return Fill(command);
        }

        private DataSet Fill(DbCommand command)
        {
            var dataSet = new DataSet();
            using (DbDataAdapter adapter = dbProviderFactory.CreateDataAdapter())
            {
                adapter.SelectCommand = command;
                adapter.Fill(dataSet);
            }
            return dataSet;
        }

        private T WithConnection<T>(DbCommand command, Func<DbCommand, T> action)
        {
            DbConnection shared = GetTransactionConnection();
            if (shared != null)
            {
                command.Connection = shared;
                return action(command);
            }

            using (DbConnection connection = OpenConnection())
            {
                command.Connection = connection;
                return action(command);
            }
        }

        private static void PrepareCommand(DbCommand command, DbTransaction transaction)
        {
            if (transaction == null)
                throw new ArgumentNullException("transaction");

            command.Connection = transaction.Connection;
            command.Transaction = transaction;
        }

        private DbConnection OpenConnection()
        {
            DbConnection connection = CreateConnection();
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        #endregion

        #region Ambient transaction connections

        private static readonly Dictionary<Transaction, Dictionary<string, DbConnection>> transactionConnections =
            new Dictionary<Transaction, Dictionary<string, DbConnection>>();

        /// <summary>
        /// The open connection that this database's calls share inside the ambient transaction, or
        /// null when there is none.
        /// </summary>
        private DbConnection GetTransactionConnection()
        {
            Transaction transaction = Transaction.Current;
            if (transaction == null)
                return null;

            lock (transactionConnections)
            {
                Dictionary<string, DbConnection> connections;
                if (!transactionConnections.TryGetValue(transaction, out connections))
                {
                    connections = new Dictionary<string, DbConnection>();
                    transactionConnections.Add(transaction, connections);
                    transaction.TransactionCompleted += OnTransactionCompleted;
                }

                DbConnection connection;
                if (!connections.TryGetValue(connectionString, out connection))
                {
                    connection = OpenConnection();
                    connections.Add(connectionString, connection);
                }
                return connection;
            }
        }

        private static void OnTransactionCompleted(object sender, TransactionEventArgs e)
        {
            Dictionary<string, DbConnection> connections;
            lock (transactionConnections)
            {
                if (!transactionConnections.TryGetValue(e.Transaction, out connections))
                    return;
                transactionConnections.Remove(e.Transaction);
            }

            foreach (DbConnection connection in connections.Values)
                connection.Dispose();
        }

        #endregion
    }
}
