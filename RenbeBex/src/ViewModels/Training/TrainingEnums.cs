namespace RenbeBex.ViewModels.Training
{
    // The code names these values only; none of the app's verification enums holds them, so they
    // are numbered apart from the existing verification types (1-8).
    public enum UserVerificationType
    {
        Fund = 10
    }

    public static class Enums
    {
        public enum VerificationType
        {
            Passport = 11
        }
    }

    public static class BindableObjectSource
    {
        /// <summary>The refund scheme sent with a cancellation (the other cancel path sends Id 2 for it).</summary>
        public enum StudentCourseRefundScheme
        {
            NoRefundScheme = 2
        }
    }
}
