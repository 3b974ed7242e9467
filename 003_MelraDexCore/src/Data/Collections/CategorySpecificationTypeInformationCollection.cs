/*
 * Serializable EntityCollection of CategorySpecificationTypeInformation items, adding no members
 * of its own, used as a plain typed list.
 */
using System;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.CompositeEntities;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]
    public class CategorySpecificationTypeInformationCollection : EntityCollection<CategorySpecificationTypeInformation> 
	{
	}
}
