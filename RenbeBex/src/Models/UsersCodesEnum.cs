/*
 * User-lookup result codes that follow the same pattern as GenericAPIResultEnum. Each read returns
 * a new APIResult, so callers compare ResultCode values.
 */
using RenbeBex.Common;
using RenbeBex.Services.ContentsService;

namespace RenbeBex.Models
{
    public static class UsersCodesEnum
    {
        public static APIResult UserIdNotExist => new APIResult() { ResultCode = "ERR09", ResultMessage = "معرف المستخدم غير موجود" };

        public static APIResult UserFound => new APIResult() { ResultCode = "RES02", ResultMessage = "تم العثور على المستخدم" };

    }
}
