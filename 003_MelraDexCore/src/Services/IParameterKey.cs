/*
 * Declares a key with a string form, a prefix and an untyped ArrayList of components, so readers
 * of Components must cast each element.
 */
using System.Collections;

namespace MelraDex.Core.Services
{
	public interface IParameterKey
	{
		string Key { get; }
		string Prefix { get; }
		ArrayList Components { get; }
	}
}
