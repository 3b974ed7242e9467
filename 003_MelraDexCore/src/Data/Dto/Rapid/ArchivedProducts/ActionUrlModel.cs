using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    /// <summary>
    /// Snapshot of one action URL of a product; the four flags hold its country bits.
    /// </summary>
    public class ActionUrlModel : BaseRapidDto
    {
        public int ActionUrlId { get; set; }

        public int ActionId { get; set; }

        public string ActionUrl { get; set; }

        public int ContentTypeId { get; set; }

        public int ContentId { get; set; }

        public bool NewWindow { get; set; }

        public long Flag1 { get; set; }

        public long Flag2 { get; set; }

        public long Flag3 { get; set; }

        public long Flag4 { get; set; }

        public bool Enabled { get; set; }

        public DateTime? Created { get; set; }
    }
}
