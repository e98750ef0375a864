using System;
using RenbeBex.Helpers;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Login
{
    /// <summary>
    /// This matches TaarrofService.UserVerificationType value for value, with an Int16 base. Keep
    /// the two identical.
    /// </summary>
    public enum UserVerificationType : Int16
    {
        /// <summary>
        /// لا يهم            
        /// </summary>
        DontCare = 0,

        /// <summary>
        /// غير مثبت
        /// </summary>
        NotVerified = 1,

        /// <summary>
        /// مثبت بواسطة النفاذ
        /// </summary>
        Yakeen = 2,

        /// <summary>
        /// مثبت بواسطة ناجز
        /// </summary>
        Muqeem = 3,

        /// <summary>
        /// بدون إثبات
        /// </summary>
        Without = 4,

        /// <summary>
        /// This continues after Without and pairs with value 5 in the TaarrofService copy.
        /// </summary>
        CitizenOfGCC = 5,

        MuqeemExpired = 6,

        Visitor = 7
    }
}
