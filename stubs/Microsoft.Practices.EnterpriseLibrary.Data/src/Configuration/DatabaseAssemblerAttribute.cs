// Stand-in for Enterprise Library Data Access: names the IDatabaseAssembler that builds a Database type
// mapped to a provider in <dataConfiguration><providerMappings>. See README stubs/.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Data.Configuration
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class DatabaseAssemblerAttribute : Attribute
    {
        private readonly Type assemblerType;

        public DatabaseAssemblerAttribute(Type assemblerType)
        {
            if (assemblerType == null)
                throw new ArgumentNullException("assemblerType");
            if (!typeof(IDatabaseAssembler).IsAssignableFrom(assemblerType))
                throw new ArgumentException(assemblerType.FullName + " does not implement IDatabaseAssembler.", "assemblerType");

            this.assemblerType = assemblerType;
        }

        public Type AssemblerType
        {
            get { return assemblerType; }
        }
    }
}
