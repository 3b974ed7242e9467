using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Snapshot of one display status row of a product, with an optional start and end date and
    /// an optional new rank.
    /// </summary>
    public class ProductDisplayStatus : BaseRapidDto
    {
        public int ProductId { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? EndDate { get; set; }

        public int? NewRank { get; set; }

        public double SearchRank { get; set; }

        public bool Include { get; set; }

        public bool Enabled { get; set; }

        public DateTime? Created { get; set; }
    }
}
