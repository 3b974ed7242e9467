/*
 * Carries an article's average rating and count, both nullable, without a base entity.
 */
namespace MelraDex.Core.Data.Entities
{
    public class AverageArticleRating
    {
        public int? Rating { get; set; }
        public int? Count { get; set; }
    }
}
