/*
 * Pairs a Product with its rating count and its overall rating, which is held as a decimal.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ProductRatingInformation
    {

        public Product Product { get; set; }
        public int RatingCount { get; set; }
        public decimal OverallRating { get; set; }
    }
}
