// Stand-in for Enterprise Library Data Access: builds a Database from a configured connection string.
// See README stubs/.
using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Configuration
{
    public interface IDatabaseAssembler
    {
        Database Assemble(string name, ConnectionStringSettings connectionStringSettings,
            IConfigurationSource configurationSource);
    }
}
