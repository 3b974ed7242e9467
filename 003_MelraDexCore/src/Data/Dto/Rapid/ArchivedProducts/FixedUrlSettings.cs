/*
 * Stores one key/value setting attached to a fixed URL; FixedUrlId ties it to a FixedUrlModel row,
 * and RapidProduct carries these in FixedUrlSetting.
 */
using System;

namespace MelraDex.Core.Data.Dto.Rapid.ArchivedProducts
{
    public class FixedUrlSettings : BaseRapidDto
    {
        public int FixedUrlSettingId { get; set; }

        public int FixedUrlId { get; set; }

        public string FixedUrlSettingValue { get; set; }

        public string FixedUrlSettingKey { get; set; }

        public bool Enabled { get; set; }

        public DateTime? Created { get; set; }

        public int SiteId { get; set; }
    }
}
