using System.Collections.ObjectModel;
using MelraDex.Core.Services;

namespace MelraDex.Core.Templating
{
	/// <summary>
	/// Defines a collection of the VendorDetail objects.
	/// </summary>
	public class VendorDetailCollection : Collection<VendorDetail>
	{
	}
}
