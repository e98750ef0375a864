using System;
using System.Globalization;
using RenbeBex.Services;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// Picks a date on the DateSelectionPage (Hijri or Gregorian, or Gregorian only with
    /// OnlyMeladi) and shows it as dd/MM/yyyy in the calendar it was picked in.
    /// </summary>
    public class DatePickerEntry : SelectionControl
    {
        public static readonly BindableProperty SelectedDateProperty =
            BindableProperty.Create(nameof(SelectedDate), typeof(DateTime?), typeof(DatePickerEntry), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((DatePickerEntry)b).SelectedDateChanged());

        /// <summary>
        /// Switching the calendar redraws the text but does not raise SelectedItemChanged.
        /// </summary>
        public static readonly BindableProperty IsHigriProperty =
            BindableProperty.Create(nameof(IsHigri), typeof(bool), typeof(DatePickerEntry), false, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((DatePickerEntry)b).ShowDate());

        public static readonly BindableProperty OnlyMeladiProperty =
            BindableProperty.Create(nameof(OnlyMeladi), typeof(bool), typeof(DatePickerEntry), false);

        public override event Action SelectedItemChanged;

        public override bool IsItemSelected => SelectedDate != null;

        public DateTime? SelectedDate
        {
            get => (DateTime?)GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }

        public bool IsHigri
        {
            get => (bool)GetValue(IsHigriProperty);
            set => SetValue(IsHigriProperty, value);
        }

        public bool OnlyMeladi
        {
            get => (bool)GetValue(OnlyMeladiProperty);
            set => SetValue(OnlyMeladiProperty, value);
        }

        protected override async void OpenSelectionPopup()
        {
            // OnlyMeladi forces the page into Gregorian even when IsHigri is set. With no date
            // chosen yet, the page opens on today.
            var page = new DateSelectionPage(IsHigri && !OnlyMeladi, SelectedDate ?? DateTime.Today, ChangeValueText, OnlyMeladi);
            var chosen = page.GetSelectedDate();
            await SharedStatuses.NavigationService.PushAsync(page);
            var date = await chosen;
            // A null result means nothing was chosen, so the previous date and calendar stay.
            if (date == null) return;
            // IsHigri is set before SelectedDate so that the text drawn by the date change already
            // uses the calendar the date was picked in.
            IsHigri = page.IsHijri;
            SelectedDate = date;
        }

        private void SelectedDateChanged()
        {
            ShowDate();
            // This is raised for every change of SelectedDate, including a change to null.
            SelectedItemChanged?.Invoke();
        }

        private void ShowDate()
        {
            var date = SelectedDate;
            if (date == null)
            {
                SelectedValueLabel.Text = SelectedValueHintText;
                SelectedValueLabel.TextColor = Color.LightGray;
                return;
            }
            var calendar = new UmAlQuraCalendar();
            // A date outside the Um Al-Qura range is shown in Gregorian even when IsHigri is set.
            // In Hijri, day and month are padded to two digits and the year is not.
            SelectedValueLabel.Text = IsHigri && date.Value >= calendar.MinSupportedDateTime && date.Value <= calendar.MaxSupportedDateTime
                ? $"{calendar.GetDayOfMonth(date.Value):00}/{calendar.GetMonth(date.Value):00}/{calendar.GetYear(date.Value)}"
                : date.Value.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
            SelectedValueLabel.TextColor = Color.Black;
        }
    }
}
