/*
 * Names used to look up application settings, grouped into common, email processing and scheduler
 * keys. Being const, each value is copied into every assembly that references it at compile time,
 * so changing one needs those assemblies rebuilt.
 */
namespace MelraDex.Core.Services
{
    public static class ApplicationSettingKeys
    {
        #region common

        public const string AdminSiteUrl = "AdminSiteUrl";

        /// <summary>
        /// Unlike the other keys here, this value differs from its constant name: it adds an
        /// Application prefix.
        /// </summary>
        public const string RegistrationFormDefinition = "ApplicationRegistrationFormDefinition";

        public const string ApplicationCacheRandomKey = "ApplicationCacheRandomKey";

        #endregion

        #region Email Processing Keys

        /// <summary>
        /// Bounce and mail block keys. Each value equals its constant name.
        /// </summary>
        public const string GeneralBounce = "GeneralBounce";
        public const string SoftBounceGeneral = "SoftBounceGeneral";
        public const string SoftBounceDNSFailure = "SoftBounceDNSFailure";
        public const string SoftBounceMailboxFull = "SoftBounceMailboxFull";
        public const string SoftBounceMessageSizeTooLarge = "SoftBounceMessageSizeTooLarge";
        public const string TransientBounce = "TransientBounce";
        public const string MailBlockRelayDenied = "MailBlockRelayDenied";
        public const string MailBlockGeneral = "MailBlockGeneral";
        public const string MailBlockKnownSpammer = "MailBlockKnownSpammer";
        public const string MailBlockSpamDetected = "MailBlockSpamDetected";

        /// <summary>
        /// Engagement and score keys. Like the bounce keys, each value equals its name.
        /// </summary>
        public const string EmailReceived = "EmailReceived";
        public const string EmailOpened = "EmailOpened";
        public const string LinkClicked = "LinkClicked";
        public const string DailyDepreciation = "DailyDepreciation";
        public const string MaxScore = "MaxScore";
        public const string OptOutScore = "OptOutScore";

        public const string BounceButNoEmailAddressReturned = "BounceButNoEmailAddressReturned";

        #endregion Email Processing Keys

        #region Schedular Service Keys

        /// <summary>
        /// The only key in the scheduler region.
        /// </summary>
        public const string SchedularServiceSpawnTaskStatus = "SchedularServiceSpawnTaskStatus";

        #endregion Schedular Service Keys

        public const string ChallengeResponse = "ChallengeResponse";
        public const string UnsubscribeRequest = "UnsubscribeRequest";
    }
}
