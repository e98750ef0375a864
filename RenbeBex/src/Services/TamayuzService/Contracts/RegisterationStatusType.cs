using System.Runtime.Serialization;

namespace RenbeBex.Services.TamayuzService.Contracts
{
    /// <summary>
    /// Values run contiguously from 1 to 21. The EnumMember text equals each member name exactly as
    /// spelled, so renaming a member without keeping the attribute text would leave the string form
    /// unchanged while the C# name differs. Added statuses should take 22 or above, not be inserted
    /// by position. An unset field is 0, which names no member.
    /// </summary>
    public enum RegisterationStatusType
    {
        /// <summary>
        /// تم حفظ التسجيل
        /// </summary>
        [EnumMember(Value = "RegisterationSaved")]
        RegisterationSaved = 1,

        /// <summary>
        /// تم التسجيل
        /// </summary>
        [EnumMember(Value = "Registered")]
        Registered = 2,

        /// <summary>
        /// مرفوض لعدم اكمال الدرجات
        /// </summary>
        [EnumMember(Value = "RejectedNotCompletingGrades")]
        RejectedNotCompletingGrades = 3,

        /// <summary>
        /// تم التسجيل و بانتظار الملفات المحدثة
        /// </summary>
        [EnumMember(Value = "RegisterationAndWaitingUpdatedFiles")]
        RegisterationAndWaitingUpdatedFiles = 4,

        /// <summary>
        /// تم التسجيل مع الملفات المحدثة
        /// </summary>
        [EnumMember(Value = "RegisterationAndUpdatedFiles")]
        RegisterationAndUpdatedFiles = 5,

        /// <summary>
        /// مرشح
        /// </summary>
        [EnumMember(Value = "Candidate")]
        Candidate = 6,

        /// <summary>
        /// مرشح وبانتظار المقابله
        /// </summary>
        [EnumMember(Value = "CandidateAndWaitingInterview")]
        CandidateAndWaitingInterview = 7,

        /// <summary>
        /// مرفوض مبدئيا
        /// </summary>
        [EnumMember(Value = "RejectedInitially")]
        RejectedInitially = 8,

        /// <summary>
        /// مقبول مبدئيا
        /// </summary>
        [EnumMember(Value = "AcceptedInitially")]
        AcceptedInitially = 9,

        /// <summary>
        /// مرفوض نهائيا
        /// </summary>
        [EnumMember(Value = "RejectedFinialy")]
        RejectedFinialy = 10,

        /// <summary>
        /// مقبول نهائيا
        /// </summary>
        [EnumMember(Value = "AcceptedFinialy")]
        AcceptedFinialy = 11,

        /// <summary>
        /// مقبول كمستظم ومقبول نهائيا و(مدفوع)
        /// </summary>
        [EnumMember(Value = "Regular_AcceptedFinialy_Paid")]
        Regular_AcceptedFinialy_Paid = 12,

        /// <summary>
        /// مسحوب
        /// </summary>
        [EnumMember(Value = "Withdrawn")]
        Withdrawn = 13,

        /// <summary>
        /// مستثنى
        /// </summary>
        [EnumMember(Value = "Excluded")]
        Excluded = 14,

        /// <summary>
        /// تمت جدولته للمقابلات الإرشادية
        /// </summary>
        [EnumMember(Value = "ScheduledForAdvisoryMeetings")]
        ScheduledForAdvisoryMeetings = 15,

        /// <summary>
        /// خريج
        /// </summary>
        [EnumMember(Value = "Graduate")]
        Graduate = 16,

        /// <summary>
        /// لديه قبول جامعي
        /// </summary>
        [EnumMember(Value = "HasUniversityAcceptance")]
        HasUniversityAcceptance = 17,

        /// <summary>
        /// قبول جامعي غير محدد
        /// </summary>
        [EnumMember(Value = "UndefinedUniversityAcceptance")]
        UndefinedUniversityAcceptance = 18,

        /// <summary>
        /// لا يملك أي قبول جامعي
        /// </summary>
        [EnumMember(Value = "NotHaveUniversityAcceptance")]
        NotHaveUniversityAcceptance = 19,

        /// <summary>
        /// طلب منحة
        /// </summary>
        [EnumMember(Value = "RequestScholarship")]
        RequestScholarship = 20,

        /// <summary>
        /// أكد المنحة
        /// </summary>
        [EnumMember(Value = "ConfirmedScholarship")]
        ConfirmedScholarship = 21,
    }
}
