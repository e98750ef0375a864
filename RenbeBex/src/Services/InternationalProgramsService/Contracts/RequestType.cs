namespace RenbeBex.Services.InternationalProgramsService.Contracts
{
    /// <summary>
    /// None is 0 and is therefore the value of an unset field. Actual request kinds run from 1 to
    /// 4.
    /// </summary>
    public enum RequestType
    {
        None = 0,
        /// <summary>
        /// طلب استرداد
        /// </summary>
        RefundRequest = 1,
        /// <summary>
        /// طلب إعادة إصدار
        /// </summary>
        ReissueRequest = 2,
        /// <summary>
        /// طلب إعفاء
        /// </summary>
        ExemptionRequest = 3,
        /// <summary>
        /// طلب إلغاء
        /// </summary>
        CancelRequest = 4
    }
}
