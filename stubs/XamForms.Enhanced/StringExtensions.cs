// Stand-in for XamForms.Enhanced's string extensions (the app's profile contracts call IsNullOrEmpty).
namespace XamForms.Enhanced.Extensions
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value) => string.IsNullOrEmpty(value);
    }
}
