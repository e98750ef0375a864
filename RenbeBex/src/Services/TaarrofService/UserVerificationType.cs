using System;

namespace RenbeBex.Services.TaarrofService
{
    /// <summary>
    ///  حالات الإثبات: الحالات الممكنة هي التالي: 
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
        /// These values continue the Int16 numbering after Without, 5 to 7. The same numbers appear
        /// in ViewModels.Login.UserVerificationType, so keep the two in step.
        /// </summary>
        CitizenOfGCC = 5,
        MuqeemExpired = 6,
        Visitor = 7
    }
}
