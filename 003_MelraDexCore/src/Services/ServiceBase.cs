using MelraDex.Core.Data.Dao;

namespace MelraDex.Core.Services
{
	/// <summary>
	/// Services share no state beyond DaoFactory; it is a public settable property, so whoever
	/// creates the service decides the data-access back end, and it stays null until assigned.
	/// </summary>
	public abstract class ServiceBase
	{
		/// <summary>
		/// Gets or sets the dao factory. The services are designed in a way that depenedancies are resolved externally.
		/// This allows services to easily switch from different daos, like MySql, Elastic Search, etc. Also it prevents
		/// interdependency between services.
		/// </summary>
		/// <value>
		/// The dao factory.
		/// </value>
		public IDaoFactory DaoFactory { get; set; }
	}

	/// <summary>
	/// Creates service through factory. This method allows providing any dependacies to the service
	/// </summary>
	public static class ServiceFactory
	{
		/// <summary>
		/// Creates the service.
		/// </summary>
		/// <typeparam name="T">class, inherits from ServiceBase and initializable</typeparam>
		/// <returns></returns>
		public static T CreateService<T>() where T : ServiceBase, new()
		{
			var retVal = new T();
			// Each call builds a fresh DaoFactory, so services created here never share one
			// factory instance.
			retVal.DaoFactory = new DaoFactory();
			return retVal;
		}
	}
}
