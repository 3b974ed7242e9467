/*
 * Serializable EntityCollection of Address entities, adding no members of its own.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	[Serializable]
	public class AddressCollection : EntityCollection<Address>
	{
	}
}
