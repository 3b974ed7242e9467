// Stand-in for Enterprise Library Data Access: DatabaseFactory, building a Database from the application's
// config file. See README stubs/.
//
// Which connection string: CreateDatabase() takes the <dataConfiguration defaultDatabase="NAME"/> section
// (see Configuration/DatabaseSettings.cs) when the config file has one; otherwise the one connection string
// that the application's config file itself declares (entries inherited from machine.config, such as
// LocalSqlServer, are skipped). CreateDatabase(name) takes <connectionStrings> entry NAME.
//
// Which Database, by the entry's providerName:
//   - a <providerMappings> entry for the provider: the mapped type's [DatabaseAssembler] builds it;
//   - "MySqlConnector" or "MySql.Data.MySqlClient": GenericDatabase over MySqlConnector's factory
//     (MariaDB; Mono's machine.config does not register that provider);
//   - "System.Data.SqlClient" or none: SqlDatabase;
//   - any other: GenericDatabase over DbProviderFactories.GetFactory(providerName).
using System;
using System.Configuration;
using System.Data.Common;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Data.Sql;
using MySqlConnector;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        private const string SqlClientProviderName = "System.Data.SqlClient";

        // found once: reading machine.config on every call would be slow
        private static readonly Lazy<string> onlyApplicationConnectionStringName =
            new Lazy<string>(GetOnlyApplicationConnectionStringName, LazyThreadSafetyMode.PublicationOnly);

        public static Database CreateDatabase()
        {
            var configurationSource = new SystemConfigurationSource();
            var settings = configurationSource.GetSection(DatabaseSettings.SectionName) as DatabaseSettings;

            string name = settings != null && !string.IsNullOrEmpty(settings.DefaultDatabase)
                ? settings.DefaultDatabase
                : onlyApplicationConnectionStringName.Value;

            return CreateDatabase(name, settings, configurationSource);
        }

        public static Database CreateDatabase(string name)
        {
            var configurationSource = new SystemConfigurationSource();
            var settings = configurationSource.GetSection(DatabaseSettings.SectionName) as DatabaseSettings;
            return CreateDatabase(name, settings, configurationSource);
        }

        private static Database CreateDatabase(string name, DatabaseSettings settings,
            IConfigurationSource configurationSource)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentException("The database name is empty.", "name");

            ConnectionStringSettings connectionString = ConfigurationManager.ConnectionStrings[name];
            if (connectionString == null)
                throw new ConfigurationErrorsException("The connection string \"" + name + "\" is not in the configuration.");

            string providerName = string.IsNullOrEmpty(connectionString.ProviderName)
                ? SqlClientProviderName
                : connectionString.ProviderName;

            DbProviderMapping mapping = settings != null ? settings.ProviderMappings.Get(providerName) : null;
            if (mapping != null)
                return Assemble(mapping, name, connectionString, configurationSource);

            switch (providerName)
            {
                case "MySqlConnector":
                case "MySql.Data.MySqlClient":
                    return new GenericDatabase(connectionString.ConnectionString, MySqlConnectorFactory.Instance);
                case SqlClientProviderName:
                    return new SqlDatabase(connectionString.ConnectionString);
                default:
                    return new GenericDatabase(connectionString.ConnectionString, DbProviderFactories.GetFactory(providerName));
            }
        }

        private static Database Assemble(DbProviderMapping mapping, string name,
            ConnectionStringSettings connectionString, IConfigurationSource configurationSource)
        {
            Type databaseType = Type.GetType(mapping.DatabaseTypeName, true);
            var attribute = (DatabaseAssemblerAttribute)Attribute.GetCustomAttribute(databaseType, typeof(DatabaseAssemblerAttribute));
            if (attribute == null)
                throw new ConfigurationErrorsException("The database type " + databaseType.FullName + " has no DatabaseAssembler attribute.");

            var assembler = (IDatabaseAssembler)Activator.CreateInstance(attribute.AssemblerType);
            return assembler.Assemble(name, connectionString, configurationSource);
        }

        /// <summary>
        /// The name of the one connection string declared by the application's config file, not
        /// inherited from machine.config.
        /// </summary>
        private static string GetOnlyApplicationConnectionStringName()
        {
            ConnectionStringSettingsCollection machine =
                ConfigurationManager.OpenMachineConfiguration().ConnectionStrings.ConnectionStrings;

            string found = null;
            foreach (ConnectionStringSettings entry in ConfigurationManager.ConnectionStrings)
            {
                if (machine[entry.Name] != null)
                    continue;
                if (found != null)
                    throw new ConfigurationErrorsException(
                        "Several connection strings are configured; name the default one in <dataConfiguration defaultDatabase=\"...\"/>.");
                found = entry.Name;
            }

            if (found == null)
                throw new ConfigurationErrorsException("No connection string is configured for the default database.");
            return found;
        }
    }
}
