/*
 * Animates a floating action menu open and closed, or shows an alert when there is nothing to
 * list. ShowHideMenu queues work on the main thread and chooses HideMenu or ShowMenu from
 * IsMenuOpened. ShowMenu opens only when Actions has at least one entry; otherwise it shows
 * AlertMessage, or a translated "no items" alert when that is blank. The flag changes only after
 * both animations finish, so a tap during an animation sees the old state.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.LandingView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPopup : ContentView
    {
        /// <summary>
        /// Set by ShowMenu and HideMenu only after their animations complete.
        /// </summary>
        public bool IsMenuOpened { get; private set; }
        public MenuPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The outer command returns once the toggle is queued on the main thread, not when the
        /// animation ends.
        /// </summary>
        public ICommand ShowHideMenu => new AsyncCommand(async () =>
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    if (IsMenuOpened) {  await HideMenu();   }
                    else await ShowMenu();
                }
                catch (Exception ){}
            });
        });

        async Task ShowMenu(){

            try
            {
                // A null Actions counts as empty, so the alert path runs.
                if (Actions?.Any() == true)
                {
                    BlurViewIos.IsVisible = true;
                    ThisPopup.BackgroundColor = Color.FromHex("#66f1f1f1");
                    // The button rotates to 135 degrees in 250 ms while the list scales from
                    // hidden to full size in 350 ms, and both are awaited together.
                    await Task.WhenAll(MenuButton.RotateTo(135, 250), ActionsList().ScaleTo(1, 350));
                    IsMenuOpened = true;
                }
                else if (!string.IsNullOrWhiteSpace(AlertMessage))
                {
                    await UserDialogs.Instance.NewAlertAsync(AlertMessage,null, RenbeBex.MarkupExtension.TranslateExtension.Translate("OK"));
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(RenbeBex.MarkupExtension.TranslateExtension.Translate("There are no items in the list"), null, RenbeBex.MarkupExtension.TranslateExtension.Translate("OK"));
                }
            
            }
            catch (Exception){}
        }
         public static readonly BindableProperty AlertMessageProperty = BindableProperty.Create(nameof(AlertMessage), typeof(string), typeof(MenuPopup), null, BindingMode.OneWay, null, null);

        public string AlertMessage
        {
            get { return (string)GetValue(AlertMessageProperty); }
            set { SetValue(AlertMessageProperty, value); }
        }

        /// <summary>
        /// The default holds four placeholder entries bound to NoActionCommand, so the menu opens
        /// unless a binding replaces the list with an empty or null one.
        /// </summary>
        public static readonly BindableProperty ActionsProperty = BindableProperty.Create(nameof(Actions), typeof(List<CommandData>), typeof(MenuPopup), new List<CommandData>(){
                                  new CommandData(SharedCommands.NoActionCommand,"1"),
                                  new CommandData(SharedCommands.NoActionCommand,"2"),
                                  new CommandData(SharedCommands.NoActionCommand,"3"),
                                  new CommandData(SharedCommands.NoActionCommand,"4"),
                               }, BindingMode.OneWay, null, null);

        public List<CommandData> Actions
        {
            get { return (List<CommandData>)GetValue(ActionsProperty); }
            set { SetValue(ActionsProperty, value); }
        }

        /// <summary>
        /// Returns the iOS list view on every platform.
        /// </summary>
        View ActionsList()
        {
            return ActionsListIos;
        }
        private static bool IsIos()
        {
            return Xamarin.Essentials.DeviceInfo.Platform == Xamarin.Essentials.DevicePlatform.iOS;
        }
        async Task HideMenu()
        {
            try
            {
                // Reverses ShowMenu: the button returns to 0 degrees and the list shrinks to zero
                // in 250 ms before the blur and background are reset.
                await Task.WhenAll(MenuButton.RotateTo(0, 250), ActionsList().ScaleTo(0, 250));
                BlurViewIos.IsVisible = false;
                ThisPopup.BackgroundColor = Color.White;
                IsMenuOpened = false;
            }
            catch (Exception ){}
        }
    }
}
