/*
 * Contract for turning one vendor's leads into a file and returning its path.
 */
using MelraDex.Core.Data.Collections;

namespace MelraDex.Admin.Util
{
	public interface ILeadGenerator
	{
		string GenerateLead(int vendorId, LeadCollection leads, string fileSavePath);
	}
}
