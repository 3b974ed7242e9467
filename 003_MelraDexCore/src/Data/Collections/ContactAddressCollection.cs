/*
 * Serializable EntityCollection of ContactAddress entities, adding no members of its own.
 */
using System;

using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	[Serializable]
	public class ContactAddressCollection : EntityCollection<ContactAddress>
	{
	}
}
