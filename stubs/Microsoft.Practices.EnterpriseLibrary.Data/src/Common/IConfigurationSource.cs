// Stand-in for Enterprise Library Common (Microsoft.Practices.EnterpriseLibrary.Common.Configuration),
// carried in the Data assembly: the source of configuration sections handed to database assemblers;
// SystemConfigurationSource reads the application's own config file. See README stubs/.
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    public interface IConfigurationSource
    {
        ConfigurationSection GetSection(string sectionName);
    }

    public class SystemConfigurationSource : IConfigurationSource
    {
        public ConfigurationSection GetSection(string sectionName)
        {
            return ConfigurationManager.GetSection(sectionName) as ConfigurationSection;
        }
    }
}
