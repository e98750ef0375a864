/*
 * A plain container of three settable string properties, with no validation or behavior.
 */
namespace RenbeBex.Views.Tamyouz.Alerts
{
    public class AlertsOtherDetails
    {
        public string CurrentYear { get; set; }
        public string StudentRegistrationYear { get; set; }
        public string RegistrationStatus { get; set; }
    }
}
