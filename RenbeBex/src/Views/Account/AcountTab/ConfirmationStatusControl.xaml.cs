/*
 * Shows one of two views from its resources, "Confirmed" or "UnConfirmed", according to the
 * bindable IsConfirmed value, and acts on taps. A tap while not confirmed builds a
 * ConfirmationPage for the current ConfirmationType. That page is pushed through the shared
 * navigation service only if it reports its content was set.
 */
using System;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using RenbeBex.Views.Account.ConfirmationViews;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.AcountTab
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfirmationStatusControl
    {
        public const string Identity = "Identity";
        public const string Email = "Email";
        public const string Mobile = "Mobile";
        /// <summary>
        /// Defaults to null; each change runs OnIsConfirmedChanged, which swaps Content.
        /// </summary>
        public static readonly BindableProperty IsConfirmedProperty = BindableProperty.Create(nameof(IsConfirmed), typeof(bool?), typeof(ConfirmationStatusControl), null, propertyChanged: OnIsConfirmedChanged);
        public static readonly BindableProperty ConfirmationTypeProperty = BindableProperty.Create(nameof(ConfirmationType), typeof(string), typeof(ConfirmationStatusControl), null);

        public ConfirmationStatusControl()
        {
            this.InitializeComponent();

            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new AsyncCommand(OnClickedAction)
            });

            // The unconfirmed view shows until IsConfirmed becomes true, because the null default
            // raises no change callback.
            Content = Resources["UnConfirmed"] as View;
        }
        private async Task OnClickedAction()
        {
            // Only an explicit true blocks navigation; both null and false open the confirmation
            // page.
            if (IsConfirmed.HasValue && IsConfirmed.Value)
            {
                return;
            }

            var page = new ConfirmationPage();
            // ConfirmationType is passed unchanged, so it may be null, and a false result skips
            // navigation.
            var isPageSet = await page.SetContentView(ConfirmationType, null, "");
            if (isPageSet)
            {
                await Services.SharedStatuses.NavigationService.PushAsync(page);
            }
        }

        public bool? IsConfirmed
        {
            get => (bool?)GetValue(IsConfirmedProperty);
            set => SetValue(IsConfirmedProperty, value);
        }
        private static void OnIsConfirmedChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ConfirmationStatusControl)?.IsConfirmedChanged((bool?)oldValue, (bool?)newValue);
        }
        private void IsConfirmedChanged(bool? oldValue, bool? newValue)
        {
            // A null value keeps the current view instead of resetting it to unconfirmed.
            if (!newValue.HasValue)
            {
                return;
            }

            Content = newValue.Value ? Resources["Confirmed"] as View : Resources["UnConfirmed"] as View;
        }
        public string ConfirmationType
        {
            get => (string)GetValue(ConfirmationTypeProperty);
            set => SetValue(ConfirmationTypeProperty, value);
        }
    }
}
