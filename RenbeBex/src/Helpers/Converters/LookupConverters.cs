using System;
using System.Globalization;
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.Helpers.Converters
{
    /// <summary>true when the chosen lookup's Id is the one given as parameter.</summary>
    public class CheckLookupValueToBooleanConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is LookupValue lookup && lookup.Id.ToString(CultureInfo.InvariantCulture) == parameter?.ToString();
    }

    /// <summary>true when the chosen lookup has the Id set on the converter.</summary>
    public class LookupIdToBooleanConverter : OneWayConverter
    {
        public int Id { get; set; }
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value is LookupValue lookup && lookup.Id == Id;
    }

    /// <summary>true once a lookup is chosen.</summary>
    public class LookupChosenConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is LookupValue;
    }

    /// <summary>
    /// A research support request's buttons: while its status is new (none, 1) or returned for
    /// edits (5), as MyRequestsView opens such requests for editing.
    /// </summary>
    public class ResearchSupportEditableStatusConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => !(value is LookupValue status) || status.Id == 1 || status.Id == 5;
    }

    /// <summary>A research support request's undertaking button: for information requests (type 2).</summary>
    public class ResearchSupportAgreementConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            => value?.GetType().GetProperty("RequestType")?.GetValue(value) is LookupValue type && type.Id == 2;
    }
}
