namespace RenbeBex.ViewModels.Training
{
    /// <summary>
    /// Numeric statuses are 0 to 6. ExemptionStatus below has string codes for only five of them:
    /// it has none for None or NewRequest.
    /// </summary>
    public enum ExemptionRequestStatus
    {
        None = 0,
        NewRequest = 1,
        Rejected = 2,
        Accepted = 3,
        Suspended = 4,
        Returned = 5,
        Canceled = 6
    }

    /// <summary>
    /// These are string codes ESC01 to ESC05 compared as exact text. Their order differs from the
    /// numeric enum, for example Suspended is ESC01 but 4 in the enum.
    /// </summary>
    public struct ExemptionStatus
    {
        /// <summary>
        /// طلب معلق
        /// </summary>
        public const string ExemptionStatusCode_Suspended = "ESC01";

        /// <summary>
        /// طلب مقبول
        /// </summary>
        public const string ExemptionStatusCode_Accepted = "ESC02";

        /// <summary>
        /// طلب مرفوض
        /// </summary>
        public const string ExemptionStatusCode_Rejected = "ESC03";

        /// <summary>
        /// طلب معاد
        /// </summary>
        public const string ExemptionStatusCode_Returned = "ESC04";

        /// <summary>
        /// طلب ملغي
        /// </summary>
        public const string ExemptionStatusCode_Cancel = "ESC05";
    }
}
