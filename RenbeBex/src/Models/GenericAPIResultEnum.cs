/*
 * Holds the shared result codes and messages that service calls are checked against. Callers
 * compare the `ResultCode` strings, as the view models below do, and not the objects themselves.
 * Every property is expression-bodied, so each read builds a new APIResult instance, and two reads
 * are never the same reference.
 */
using RenbeBex.Common;
using RenbeBex.Services.ContentsService;


namespace RenbeBex.Models
{
    public class GenericAPIResultEnum
    {
        /// <summary>
        /// Because each read creates a new object, changing a returned instance never affects later
        /// reads, and a reference-equality check against these properties would always fail.
        /// </summary>
        public static APIResult Succeeded => new APIResult() { ResultCode = "OPP00", ResultMessage = "Operation Succeeded" };
        public static APIResult Failed => new APIResult() { ResultCode = "ERR00", ResultMessage = "Operation Failed" };
        public static APIResult UnknownError => new APIResult() { ResultCode = "UNR00", ResultMessage = "حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقا" };
        public static APIResult Founded => new APIResult() { ResultCode = "RES00", ResultMessage = "Result Found" };
        public static APIResult NotFounded => new APIResult() { ResultCode = "RES-1", ResultMessage = "No Result Found" };
        /// <summary>
        /// The code field is kept separately from the message, so callers can branch on the code
        /// alone.
        /// </summary>
        public static APIResult ItemAlreadyExistsBefore => new APIResult() { ResultCode = "RES-2", ResultMessage = "Can not add repeated IRM" };
        public static APIResult FieldIsNullOrEmpty => new APIResult() { ResultCode = "RES-20", ResultMessage = "يرجى إكمال جميع الحقول المطلوبة" };
        public static APIResult UnAuthorize => new APIResult() { ResultCode = "RES-401", ResultMessage = "غير مصرح بالدخول فى هذه الخدمة" };
    }
}
