using Newtonsoft.Json;
using System.ComponentModel;

namespace RenbeBex.Services.CompleteProfileService
{
    /// <summary>
    /// Declaration order is not numeric order. Values 1 to 11 are each used exactly once. Each
    /// Description holds the Arabic display label, which is separate from the member name, so
    /// renaming a member leaves its label unchanged. Add new members with an unused number rather
    /// than by position.
    /// </summary>
    public enum EPortfolioLogType
    {
        /// <summary>
        /// سجل تعديلات متابعات الأنشطة
        /// </summary>
        [Description("سجل تعديلات متابعات الأنشطة")]
        AddUpdateActivities = 10,

        /// <summary>
        /// سجل تعديلات بيانات التواصل
        /// </summary>
        [Description("سجل تعديلات بيانات التواصل")]
        AddUpdateContacts = 8,

        /// <summary>
        /// سجل تعديلات الخبرات المهنية
        /// </summary>
        [Description("سجل تعديلات الخبرات المهنية")]
        ExperiancesFields = 3,

        /// <summary>
        /// سجل تعديلات الجوائز والإنجازات
        /// </summary>
        [Description("سجل تعديلات الجوائز والإنجازات")]
        AddUpdateUserPrizes = 11,

        /// <summary>
        /// إدارة حالات إصدارات الخدمات في البحث النوعي
        /// </summary>
        [Description("إدارة حالات إصدارات الخدمات في البحث النوعي")]
        InstanceStatuses = 1,

        /// <summary>
        /// سجل تعديلات البيانات التعليمية
        /// </summary>
        [Description("سجل تعديلات البيانات التعليمية")]
        EducationInfo = 2,

        /// <summary>
        /// إدارة قاعدة أسئلة استبيان اختيار ميول
        /// </summary>
        [Description("إدارة قاعدة أسئلة استبيان اختيار ميول")]
        QuestionSurveyDesires = 4,

        /// <summary>
        /// إدارة استبيانات اختيار الميول
        /// </summary>
        [Description("إدارة استبيانات اختيار الميول")]
        SurveyDesires = 5,

        /// <summary>
        /// تعديل بيانات التواصل  الأساسية
        /// </summary>
        [Description("سجل تعديلات بيانات التواصل الأساسية")]
        MainContactInfo = 6,

        /// <summary>
        /// تعديل بيانات السكن        
        /// </summary>
        [Description("تعديل بيانات السكن ")]
        HousingInfo = 7,

        /// <summary>
        /// إدارة موافقات نشر مجالات تميز المستفيدين
        /// </summary>
        [Description("إدارة موافقات نشر مجالات تميز المستفيدين")]
        AddUpdateUserExcellences = 9,

    }
}
