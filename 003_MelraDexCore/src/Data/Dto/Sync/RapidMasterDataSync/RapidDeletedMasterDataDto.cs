/*
 * Pairs one content type ID with a sequence of content IDs; it is filled by plain assignment.
 */
using System.Collections.Generic;

namespace MelraDex.Core.Data.Dto.Sync.RapidMasterDataSync
{
    public class RapidDeletedMasterDataDto
    {
        public int ContentTypeId { get; set; }
        public IEnumerable<int> ContentIds { get; set; }
    }
}
