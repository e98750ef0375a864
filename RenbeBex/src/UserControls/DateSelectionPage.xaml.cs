/*
 * Shows a full-page month grid for picking one day in either the Um Al-Qura Hijri calendar or the
 * Gregorian calendar, and hands the choice back through an awaitable task. The constructor fills
 * the calendar picker, builds a fixed 7×7 grid, wires the year and month buttons and popups, and
 * then renders the starting month. Year, month and day are kept in three fields using the active
 * calendar's numbering. Each navigation step updates those fields and calls ChangeDays, which
 * redraws the grid from the first day of that month. A caller shows the page and awaits
 * GetSelectedDate; it gets a Gregorian DateTime from the select button or null from the back
 * button.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Controls;
using RenbeBex.CustomRender;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Resources;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using XamEffects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Command = Xamarin.Forms.Command;

namespace RenbeBex.UserControls
{
    public partial class DateSelectionPage : ContentPage
    {
        /// <summary>
        /// Two-way bindable start date. Its DateTime.Now default is evaluated once, when the static
        /// field is initialized, not once per page.
        /// </summary>
        public static readonly BindableProperty SelectedDateProperty = BindableProperty.Create(nameof(SelectedDate), typeof(DateTime), typeof(DateSelectionPage), DateTime.Now, BindingMode.TwoWay);
        private readonly UmAlQuraCalendar _umAlQuraCalendar = new UmAlQuraCalendar();
        /// <summary>
        /// Created by GetSelectedDate and completed once, either with the picked date or with null
        /// on back navigation.
        /// </summary>
        private TaskCompletionSource<DateTime?> _completionSource;
        private int _currentDay = 1;
        /// <summary>
        /// The day cell currently painted as selected; DaySelected resets its colours before moving
        /// the highlight.
        /// </summary>
        private TimberLabel _currentLabel;
        /// <summary>
        /// Year and month use whichever calendar is active, e.g. 1445 and 9 in Hijri mode versus
        /// 2024 and 3 in Gregorian mode.
        /// </summary>
        private int _currentMonth;
        private int _currentYear;

        public DateSelectionPage(bool isHigri, DateTime selectedDate, string title, bool onlyMeladi = false)
        {
            try
            {
                InitializeComponent();
                // With onlyMeladi the picker holds only the Gregorian entry (Id 1), so IsHijri is
                // false.
                if (onlyMeladi)
                {
                    HijriGourgian.Items = new List<LookupValue>
                        {new LookupValue {Id = 1, Name = "AD".Translate()}};
                    HijriGourgian.SelectedItem = HijriGourgian.Items[0];
                }
                else
                {
                    HijriGourgian.Items = new List<LookupValue>
                        {new LookupValue {Id = 0, Name = "AH".Translate()}, new LookupValue {Id = 1, Name = "AD".Translate()}};
                    HijriGourgian.SelectedItem = isHigri ? HijriGourgian.Items[0] : HijriGourgian.Items[1];
                }

                TitleBar.Title = title;
                AddDaysLabels();
                BindButtonsActions();
                BindShowPopupAction();

                // The year, month and day are converted into the active calendar's numbering
                // before the first grid render, because ChangeDays reads _currentDay to place the
                // highlight.
                SelectedDate = selectedDate;
                ChangeYear(IsHijri ? _umAlQuraCalendar.GetYear(selectedDate) : SelectedDate.Year);
                ChangeMonth(isHigri ? _umAlQuraCalendar.GetMonth(selectedDate) : SelectedDate.Month);
                _currentDay = isHigri ? _umAlQuraCalendar.GetDayOfMonth(selectedDate) : selectedDate.Day;
                ChangeDays(SelectedDate);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        /// <summary>
        /// Id 0 marks the Hijri entry; this relies on the picker having a selected item, which the
        /// constructor sets.
        /// </summary>
        public bool IsHijri => HijriGourgian.SelectedItem.Id == 0;

        /// <summary>
        /// Rebuilt and re-translated on each access, so it follows the calendar selected at that
        /// moment; keys run from 1 to 12.
        /// </summary>
        private Dictionary<int, string> MonthNames
        {
            get
            {
                if (IsHijri)
                    return new Dictionary<int, string>
                    {
                        {1, "Muharram".Translate()},
                        {2, "Safar".Translate()},
                        {3, "Rabi al-Awwal".Translate()},
                        {4, "Rabi ath-Thāni".Translate()},
                        {5, "Jumada I".Translate()},
                        {6, "Jumada II".Translate()},
                        {7, "Rajab".Translate()},
                        {8, "Sha’ban".Translate()},
                        {9, "Ramadan".Translate()},
                        {10, "Shawwal".Translate()},
                        {11, "Dhul Qi'dah".Translate()},
                        {12, "Dhul Hijjah".Translate()}
                    };

                return new Dictionary<int, string>
                {
                    {1, "January".Translate()},
                    {2, "February".Translate()},
                    {3, "March".Translate()},
                    {4, "April".Translate()},
                    {5, "May".Translate()},
                    {6, "June".Translate()},
                    {7, "July".Translate()},
                    {8, "August".Translate()},
                    {9, "September".Translate()},
                    {10, "October".Translate()},
                    {11, "November".Translate()},
                    {12, "December".Translate()}
                };
            }
        }

        private void BindShowPopupAction()
        {
            Commands.SetTap(YearLabel, new Command(async () =>
            {
                // The list covers up to 160 years starting 100 years before the current year in the
                // active calendar, so current year Y offers Y-100 through Y+59, stopping at the
                // calendar's last supported year in Hijri mode.
                var first = (IsHijri ? _umAlQuraCalendar.GetYear(DateTime.Now) : DateTime.Now.Year) - 100;
                var years = Enumerable.Range(first, IsHijri ? Math.Min(160, _umAlQuraCalendar.GetYear(_umAlQuraCalendar.MaxSupportedDateTime) - first + 1) : 160).ToList();
                var current = await SharedCommands.ShowSelectItemPopup("Year".Translate(), "Cancel".Translate(), years, ".",
                    searchText => years.Where(x => x.ToString().Contains(searchText)), null);
                // A result of 0 is treated as no selection; 0 can never be one of the listed
                // years.
                if (current != 0)
                {
                    ChangeYear(current);
                    ChangeDays(GetDate());
                }
            }));

            Commands.SetTap(MonthLabel, new Command(async () =>
            {
                var current = await SharedCommands.ShowSelectItemPopup("Month".Translate(), "Cancel".Translate(), MonthNames, "Value", null, null);
                // A default KeyValuePair has Key 0, which no month uses, so it means nothing was
                // picked.
                if (current.Key != 0)
                {
                    ChangeMonth(current.Key);
                    ChangeDays(GetDate());
                }
            }));
        }

        private void BindButtonsActions()
        {
            // Each button updates the stored field and then redraws from the first day of the new
            // month, obtained through GetDate.
            YearDecreaseButton.TappedCommand = new Command(() =>
            {
                ChangeYear(_currentYear - 1);
                ChangeDays(GetDate());
            });

            YearIncreaseButton.TappedCommand = new Command(() =>
            {
                ChangeYear(_currentYear + 1);
                ChangeDays(GetDate());
            });

            MonthDecreaseButton.TappedCommand = new Command(() =>
            {
                // Stepping back from month 1 goes to 12 by first setting 13, which also bypasses
                // ChangeMonth's same-month shortcut; the year is left unchanged.
                if (_currentMonth == 1) _currentMonth = 13;
                ChangeMonth(_currentMonth - 1);
                ChangeDays(GetDate());
            });

            MonthIncreaseButton.TappedCommand = new Command(() =>
            {
                if (_currentMonth == 12) _currentMonth = 0;
                ChangeMonth(_currentMonth + 1);
                ChangeDays(GetDate());
            });
        }

        protected override bool OnBackButtonPressed()
        {
            // Completes the awaiting caller with null. GetSelectedDate must have been called
            // first, otherwise _completionSource is still null here.
            _completionSource.SetResult(null);
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Returns the first day of the stored month as a Gregorian DateTime, converting from Um
        /// Al-Qura when Hijri is active.
        /// </summary>
        private DateTime GetDate()
        {
            if (IsHijri) return _umAlQuraCalendar.ToDateTime(_currentYear, _currentMonth, 1, 0, 0, 0, 0);

            return new DateTime(_currentYear, _currentMonth, 1);
        }

        /// <summary>
        /// Builds 7 equal columns and 7 rows of 40 units. Row 0 holds weekday headers and rows 1–6
        /// hold 42 day cells; the cells are added after the headers so that ChangeDays can skip the
        /// first 7 children.
        /// </summary>
        private void AddDaysLabels()
        {
            for (var i = 0; i < 7; i++)
                DaysGrid.ColumnDefinitions.Add(new ColumnDefinition {Width = new GridLength(1, GridUnitType.Star)});

            for (var i = 0; i < 7; i++)
                DaysGrid.RowDefinitions.Add(new RowDefinition {Height = new GridLength(40d.GetValue())});

            // Headers start on Saturday, matching the column order produced by DayIndex.
            var headerTitles = new[]
            {
                "S".Translate(), 
                "S".Translate(),
                "M".Translate(),
                "T".Translate(),
                "W".Translate(),
                "T".Translate(),
                "F".Translate()
            };

            for (var i = 0; i < 7; i++)
            {
                var label = new Label
                {
                    VerticalOptions = LayoutOptions.Center,
                    HorizontalOptions = LayoutOptions.Center,
                    Text = headerTitles[i]
                };
                Grid.SetRow(label, 0);
                Grid.SetColumn(label, i);
                DaysGrid.Children.Add(label);
            }

            // The initial texts 1 to 42 are only placeholders; ChangeDays rewrites, shows or hides
            // every cell.
            for (var i = 1; i < 7; i++)
            for (var j = 0; j < 7; j++)
            {
                var label = new TimberLabel
                {
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    Text = $"{(i - 1) * 7 + j + 1}"
                };

                Grid.SetRow(label, i);
                Grid.SetColumn(label, j);
                DaysGrid.Children.Add(label);
            }
        }

        /// <summary>
        /// Maps DayOfWeek to a Saturday-first column: Sunday 0 becomes 1, Friday 5 becomes 6, and
        /// Saturday 6 wraps from 7 to 0. A month starting on a Wednesday (3) therefore begins in
        /// column 4.
        /// </summary>
        private static int DayIndex(DateTime firstDayInMonth)
        {
            var index = (int) firstDayInMonth.DayOfWeek + 1;
            if (index == 7) return 0;

            return index;
        }

        private void ChangeMonth(int month)
        {
            // The label comparison lets a calendar switch refresh the month name even when the
            // month number is unchanged.
            if (_currentMonth == month && MonthLabel.Text == MonthNames[month]) return;

            _currentMonth = month;
            MonthLabel.Text = MonthNames[month];
        }

        private void ChangeYear(int year)
        {
            // The year text is just the number, so only the value is compared.
            if (_currentYear == year) return;

            _currentYear = year;
            YearLabel.Text = _currentYear.ToString();
        }

        /// <summary>
        /// Renders the month containing date into the 42 cells: blank cells before the first
        /// weekday, one numbered cell per day, and blank cells after the last day.
        /// </summary>
        private void ChangeDays(DateTime date)
        {
            var firstDateOfMonth = FirstDayInMonth(date);
            var dayIndex = DayIndex(firstDateOfMonth);
            // Skips the 7 header labels so that index 0 is the top-left day cell.
            var daysView = DaysGrid.Children.Skip(7).ToList();

            for (var i = 0; i < dayIndex; i++)
                if (daysView[i] is TimberLabel dayLabel)
                    dayLabel.IsVisible = false;


            var dayCount = DayCountInMonth(firstDateOfMonth);

            for (var i = 0; i < dayCount; i++)
            {
                var currentDayLabel = daysView[i + dayIndex];

                if (currentDayLabel is TimberLabel dayLabel)
                {
                    dayLabel.IsVisible = true;
                    dayLabel.BackgroundColor = Color.White;
                    dayLabel.TextColor = Color.Gray;
                    var day = i + 1;
                    dayLabel.Text = $"{day}";

                    // Tap commands are rebound on every render. Each closure captures its own
                    // cell, whose text DaySelected later parses.
                    TouchEffect.SetColor(dayLabel, Color.RoyalBlue);
                    Commands.SetTap(dayLabel, new Command(() =>
                    {
                        DaySelected(dayLabel);
                    }));

                    // Highlights the stored day if this month has it; when _currentDay exceeds the
                    // month's length, no cell gets highlighted in this render.
                    if (_currentDay == day)
                    {
                        _currentLabel = dayLabel;
                        dayLabel.BackgroundColor = Color.RoyalBlue;
                        dayLabel.TextColor = Color.White;
                    }
                }
            }

            var daySum = dayCount + dayIndex;

            // For example, a 31-day month starting on Friday gives 6 + 31 = 37, leaving 5 trailing
            // cells hidden. 37 is the largest possible sum, so it always fits within 42.
            var invisibleDaysCount = 42 - daySum;

            for (var i = 0; i < invisibleDaysCount; i++)
                if (daysView[i + daySum] is TimberLabel currentDayLabel)
                    currentDayLabel.IsVisible = false;
        }

        /// <summary>
        /// Expects date to be the first of a month, as ChangeDays passes it.
        /// </summary>
        private int DayCountInMonth(DateTime date)
        {
            if (IsHijri)
            {
                // Hijri month length is the gap in days between the first of the month and the
                // same date one Hijri month later, giving 29 or 30.
                var hrDaysInMonth = _umAlQuraCalendar.AddMonths(date, 1) - date;
                return hrDaysInMonth.Days;
            }

            return DateTime.DaysInMonth(date.Year, date.Month);
        }

        /// <summary>
        /// Finds the first day of the month containing date in the active calendar, returned as a
        /// Gregorian DateTime.
        /// </summary>
        private DateTime FirstDayInMonth(DateTime date)
        {
            if (IsHijri)
                return _umAlQuraCalendar.ToDateTime(
                    _umAlQuraCalendar.GetYear(date),
                    _umAlQuraCalendar.GetMonth(date),
                    1,
                    0,
                    0,
                    0,
                    0);


            return new DateTime(date.Year, date.Month, 1);
        }

        /// <summary>
        /// Moves the highlight to the tapped cell and recovers _currentDay from that cell's text.
        /// </summary>
        private void DaySelected(TimberLabel dayLabel)
        {
            _currentLabel.BackgroundColor = Color.White;
            _currentLabel.TextColor = Color.Gray;
            dayLabel.BackgroundColor = Color.RoyalBlue;
            dayLabel.TextColor = Color.White;
            _currentLabel = dayLabel;
            _currentDay = int.Parse(dayLabel.Text);
        }

        /// <summary>
        /// These handlers only change the stored year or month and its label; they do not redraw
        /// the grid.
        /// </summary>
        private void YearDecreaseButton_OnClicked(object sender, EventArgs e)
        {
            ChangeYear(_currentYear - 1);
        }

        private void YearIncreaseButton_OnClicked(object sender, EventArgs e)
        {
            ChangeYear(_currentYear + 1);
        }

        private void MonthDecreaseButton_OnClicked(object sender, EventArgs e)
        {
            ChangeMonth(_currentMonth - 1);
        }

        private void MonthIncreaseButton_OnClicked(object sender, EventArgs e)
        {
            ChangeMonth(_currentMonth + 1);
        }

        /// <summary>
        /// Converts the stored fields into the newly selected calendar, since they still hold
        /// values from the previous one. Any exception during the conversion is swallowed.
        /// </summary>
        private void HijriChanged(LookupValue obj)
        {
            try
            {
                if (IsHijri)
                {
                    // The fields hold Gregorian values here. The day is clamped to the month's
                    // length before building the date, so day 31 in April becomes 30.
                    var currentDate = new DateTime(_currentYear, _currentMonth, Math.Min(_currentDay, DateTime.DaysInMonth(_currentYear, _currentMonth)));
                    ChangeYear(_umAlQuraCalendar.GetYear(currentDate));
                    ChangeMonth(_umAlQuraCalendar.GetMonth(currentDate));
                    _currentDay = _umAlQuraCalendar.GetDayOfMonth(currentDate);
                    ChangeDays(currentDate);
                }
                else
                {
                    var currentDate = DateTime.Today;
                    // Years below 1500 are read as Hijri values (UmAlQuraCalendar supports years
                    // up to 1500) and any other year as Gregorian.
                    if (_currentYear < 1500)
                        currentDate = _umAlQuraCalendar.ToDateTime(_currentYear, _currentMonth, Math.Min(_currentDay, _umAlQuraCalendar.GetDaysInMonth(_currentYear, _currentMonth)), 0, 0, 0, 0);
                    else
                        currentDate = new DateTime(_currentYear, _currentMonth, Math.Min(_currentDay, DateTime.DaysInMonth(_currentYear, _currentMonth)), 0, 0, 0, 0);

                    ChangeYear(currentDate.Year);
                    ChangeMonth(currentDate.Month);
                    _currentDay = currentDate.Day;
                    ChangeDays(currentDate);
                }
            }
            catch (Exception)
            {
            }
        }

        private async void SelectDayButtonClicked(object sender, EventArgs e)
        {
            // The stored day can exceed the length of the current month after navigation; for
            // example, day 31 followed by moving to February 2023 yields 28.
            var day = Math.Min(_currentDay, IsHijri ? _umAlQuraCalendar.GetDaysInMonth(_currentYear, _currentMonth) : DateTime.DaysInMonth(_currentYear, _currentMonth));
            var result = IsHijri
                ? _umAlQuraCalendar.ToDateTime(_currentYear, _currentMonth, day, 0, 0, 0, 0)
                : new DateTime(_currentYear, _currentMonth, day);

            // Resolves the task awaited in GetSelectedDate before popping the page.
            _completionSource?.SetResult(result);

            await SharedStatuses.NavigationService.PopAsync(true);
        }

        public async Task<DateTime?> GetSelectedDate()
        {
            // Creates a fresh source on each call; the returned task finishes when the select
            // button or back navigation sets a result.
            _completionSource = new TaskCompletionSource<DateTime?>();
            return await _completionSource.Task;
        }

        public DateTime SelectedDate
        {
            get => (DateTime) GetValue(SelectedDateProperty);
            set => SetValue(SelectedDateProperty, value);
        }
    }
}
