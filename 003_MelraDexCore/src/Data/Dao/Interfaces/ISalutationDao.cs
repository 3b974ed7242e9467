using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Collections;

namespace MelraDex.Core.Data.Dao.Interfaces
{
	/// <summary>
	/// Interface to specify methods on Salutation types within the data access layer
	/// </summary>
	public interface ISalutationDao : IDao<Salutation>
	{
		/// <summary>
		/// Retrieves all Salutations
		/// </summary>
		/// <returns>SalutationCollection</returns>
		SalutationCollection GetSalutations();

		/// <summary>
		/// Returns a Salutation based on the SalutationText.
		/// </summary>
		/// <param name="salutaionText">Salutation text used to identify an Salutation.</param>
		/// <returns>The Salutation in the system that matches the input filter.</returns>
		Salutation GetSalutationBySalutationText(string salutaionText);
	}

}
