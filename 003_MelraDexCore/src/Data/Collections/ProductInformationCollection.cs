/*
 * Serializable EntityCollection of ProductInformation items, adding no members of its own.
 */
using System;

using MelraDex.Core.Data.CompositeEntities;
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.Collections
{
	[Serializable]
	public class ProductInformationCollection : EntityCollection<ProductInformation> {}
}
