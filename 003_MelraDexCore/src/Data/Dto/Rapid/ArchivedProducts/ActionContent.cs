/*
 * Carries one link between an action and a content item for an archived rapid product, plus the
 * ProductStatus inherited from BaseRapidDto.
 */
using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    public class ActionContent : BaseRapidDto
    {
        public int ActionId { get; set; }
        public int ContentType { get; set; }
        public int ContentId { get; set; }
        public bool DefaultAction { get; set; }
        public int SortOrder { get; set; }
        public DateTime? Modified { get; set; }
        public DateTime? Created { get; set; }
        public bool Enabled { get; set; }
    }
}
