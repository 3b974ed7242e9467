/*
 * Pairs a tracked URL with the email address recorded against it.
 */
using System;

namespace MelraDex.BulkEmail
{
    public class CampaignUrlClicks
    {
        public Uri TrackedUrl { get; set; }
        public string Email { get; set; }
    }
}
