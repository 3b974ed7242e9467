/*
 * Pairs one category with one product as a single serializable cell with no logic.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class CategoryMatrixElement
    {
        public Category Category { get; set; }
        public Product Product { get; set; }
    }
}
