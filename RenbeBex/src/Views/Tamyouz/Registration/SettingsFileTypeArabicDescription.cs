/*
 * Exposes fixed Arabic display labels for two settings file types as static read-only properties.
 */
namespace RenbeBex.Views.Tamyouz.Registration
{
    public static class SettingsFileTypeArabicDescription
    {
        public static string ConditionAndTerms => "ملف الشروط و الأحكام";
        public static string PaymentInstructions => "ملف تعليمات الدفع";
    }
}
