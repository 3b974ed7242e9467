/*
 * A typed EntityCollection of ProductDetail objects that adds no members of its own.
 */
using MelraDex.Core.Data.Collections;
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Services;

namespace MelraDex.Core.Templating
{
	public class ProductDetailCollection : EntityCollection<ProductDetail>
	{
	}
}
