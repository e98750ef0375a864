using System.Runtime.Serialization;

namespace RenbeBex.Services.General.Contracts
{
    /// <summary>
    /// مرجع خدمات صندوق المعرفة
    /// </summary>
    public enum ServiceType
    {
        /// <summary>
        /// خدمة الطارئ
        /// </summary>
        [EnumMember(Value = "TaarrofServiceId")]
        TaarrofServiceId = 1,

        /// <summary>
        /// خدمة ابتكار
        /// </summary>
        [EnumMember(Value = "IbdaServiceId")]
        IbdaServiceId = 2,

        /// <summary>
        /// خدمة المنح والابتعاث
        /// </summary>
        [EnumMember(Value = "ScholarshipServiceId")]
        ScholarshipServiceId = 3,

        /// <summary>
        /// خدمة التدريب
        /// </summary>
        [EnumMember(Value = "TrainingServiceId")]
        TrainingServiceId = 4,

        /// <summary>
        /// خدمة الاختبارات
        /// </summary>
        [EnumMember(Value = "ExamsServiceId")]
        ExamsServiceId = 5,

        /// <summary>
        /// خدمة دعم الأبحاث
        /// </summary>
        [EnumMember(Value = "ResearchSupportServiceId")]
        ResearchSupportServiceId = 6,

        /// <summary>
        /// خدمة الإستشارات العلمية والمعرفية
        /// </summary>
        [EnumMember(Value = "ConsultationServiceId")]
        ConsultationServiceId = 7,

        /// <summary>
        /// خدمة تميز
        /// </summary>
        [EnumMember(Value = "TamyouzServiceId")]
        TamyouzServiceId = 9,

        /// <summary>
        /// خدمة البرامج العلمية الدولية
        /// </summary>
        [EnumMember(Value = "InternationalProgramsServiceId")]
        InternationalProgramsServiceId = 10,

        /// <summary>
        /// خدمة الكنغر
        /// </summary>
        [EnumMember(Value = "KangarooServiceId")]
        KangarooServiceId = 11,

        #region Sub Menu
        /// <summary>
        /// NoService has no EnumMember attribute, so its string form is the member name. At -1 it
        /// lies outside both the top-level 1 to 11 range and the sub-menu range from 100 up.
        /// </summary>
        NoService = -1,

        /// <summary>
        /// التسجيل في أبادر الابتكار قبل إعلان النتائج
        /// </summary>
        [EnumMember(Value = "IbdaRegistration")]
        IbdaRegistration = 100,

        /// <summary>
        /// أهم إنجازات الفائزين
        /// </summary>
        [EnumMember(Value = "IbdaWinners")]
        IbdaWinners = 101,

        /// <summary>
        /// قسم الطارئ
        /// </summary>
        [EnumMember(Value = "TaarrofService")]
        TaarrofService = 102,

        /// <summary>
        /// تقديم طلب استشارة
        /// </summary>
        [EnumMember(Value = "ShawerAddConsultation")]
        ShawerAddConsultation = 103,

        /// <summary>
        /// تقديم طلب استشارة وبحث
        /// </summary>
        [EnumMember(Value = "ResearchSupportConsultationRequest")]
        ResearchSupportConsultationRequest = 104,

        /// <summary>
        /// النشرات والمكتبة
        /// </summary>
        [EnumMember(Value = "ResearchSupportInformationRequest")]
        ResearchSupportInformationRequest = 105,

        /// <summary>
        /// تقديم طلب الدعم المالي
        /// </summary>
        [EnumMember(Value = "ResearchSupportFinancialRequest")]
        ResearchSupportFinancialRequest = 106,

        /// <summary>
        /// دورات تميز
        /// </summary>
        [EnumMember(Value = "TamyouzServiceRegistration")]
        TamyouzServiceRegistration = 107,

        /// <summary>
        /// مسارات الإعداد لخريجي الثانوية العامة
        /// </summary>
        [EnumMember(Value = "TamyouzCourseRequirements")]
        TamyouzCourseRequirements = 108,

        /// <summary>
        /// الجامعات العالمية والفرص الدراسية
        /// </summary>
        [EnumMember(Value = "TamyouzUniversitiesAndScholarship")]
        TamyouzUniversitiesAndScholarship = 109,

        /// <summary>
        /// الالتحاق ببرامج ودورات البرنامج
        /// </summary>
        [EnumMember(Value = "InternationalProgramsRegistration")]
        InternationalProgramsRegistration = 110,

        /// <summary>
        /// تسليم الوثائق والمستندات المطلوبة
        /// </summary>
        [EnumMember(Value = "InternationalProgramsUploadFiles")]
        InternationalProgramsUploadFiles = 111,

        /// <summary>
        /// قسم الاستفسار والمتابعة
        /// </summary>
        [EnumMember(Value = "InternationalProgramsChat")]
        InternationalProgramsChat = 112,

        /// <summary>
        /// التسجيل في الدورات التدريبية
        /// </summary>
        [EnumMember(Value = "TrainingRegistration")]
        TrainingRegistration = 113,

        /// <summary>
        /// تصفح برامج التدريب
        /// </summary>
        [EnumMember(Value = "TrainingBrowsingPrograms")]
        TrainingBrowsingPrograms = 114,

        /// <summary>
        /// تغيير مركز التدريب
        /// </summary>
        [EnumMember(Value = "TrainingRelocateCourse")]
        TrainingRelocateCourse = 115,

        /// <summary>
        /// سجل حساب جديد
        /// </summary>
        [EnumMember(Value = "Registration")]
        Registration = 116,

        /// <summary>
        /// استكمال بيانات الحساب
        /// </summary>
        [EnumMember(Value = nameof(UserProfile))]
        UserProfile = 117,

        /// <summary>
        /// استعادة الحساب
        /// </summary>
        [EnumMember(Value = "AccountRecovery")]
        AccountRecovery = 118,
        /// <summary>
        /// تسجيل الطالب في مسابقة الكنغر
        /// </summary>
        [EnumMember(Value = "KangarooStudentRegistration")]
        KangarooStudentRegistration = 120,

        /// <summary>
        /// تسجيل ولي أمر في مسابقة الكنغر
        /// </summary>
        [EnumMember(Value = "KangarooParentRegistration")]
        KangarooParentRegistration = 121,

        /// <summary>
        /// تسجيل ولي أمر في مسابقة الكنغر
        /// </summary>
        [EnumMember(Value = "KangarooParentRegistrationList")]
        KangarooParentRegistrationList = 122,


        /// <summary>
        /// فواتير الكنغر
        /// </summary>
        [EnumMember(Value = "KangarooInvoice")]
        KangarooInvoice = 123,

        /// <summary>
        /// BebrasServiceId sits inside the sub-menu region, but its value 99 is below the
        /// 100-and-up sub-menu numbers.
        /// </summary>
        [EnumMember(Value = "BebrasServiceId")]
        BebrasServiceId = 99

        #endregion
    }
}
