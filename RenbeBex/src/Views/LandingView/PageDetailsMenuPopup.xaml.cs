/*
 * Shows and hides an actions menu inside a content view. The ShowHideMenu command picks ShowMenu
 * or HideMenu on the main thread, and IsMenuOpened, the state both methods share, decides which
 * one runs. Opening shows the blur layer, tints the background, slides and fades the list in and
 * relabels the button; closing undoes each step. With no actions, an alert appears instead.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using Xamarin.Essentials;
using Xamanimation;

namespace RenbeBex.Views.LandingView
{
    [XamlCompilation( XamlCompilationOptions.Compile )]
    public partial class PageDetailsMenuPopup : ContentView
    {
        public static readonly BindableProperty AlertMessageProperty =
            BindableProperty.Create(
                nameof( AlertMessage ), typeof( string ), typeof( PageDetailsMenuPopup ), null );

        /// <summary>
        /// Unless a caller binds its own list, Actions holds four placeholder entries that run the
        /// shared no-op command, so ShowMenu opens the menu instead of raising the empty-list
        /// alert.
        /// </summary>
        public static readonly BindableProperty ActionsProperty =
            BindableProperty.Create(
                nameof( Actions ), typeof( List<CommandData> ), typeof( PageDetailsMenuPopup ), 
                new List<CommandData>
                {
                    new CommandData( SharedCommands.NoActionCommand, "1" ),
                    new CommandData( SharedCommands.NoActionCommand, "2" ),
                    new CommandData( SharedCommands.NoActionCommand, "3" ),
                    new CommandData( SharedCommands.NoActionCommand, "4" ),
                } );

        public PageDetailsMenuPopup()
        {
            InitializeComponent();
        }

        public bool IsMenuOpened { get; private set; }

        public string AlertMessage
        {
            get => (string)GetValue(AlertMessageProperty);
            set => SetValue(AlertMessageProperty, value);
        }

        public List<CommandData> Actions
        {
            get => (List<CommandData>)GetValue(ActionsProperty);
            set => SetValue(ActionsProperty, value);
        }

        /// <summary>
        /// Each read builds a new command; the toggle is queued onto the main thread because it
        /// changes view properties, and any exception it raises is caught there.
        /// </summary>
        public ICommand ShowHideMenu => new AsyncCommand( async () => 
        {
            Device.BeginInvokeOnMainThread( async () => 
            {
                try
                {
                    if ( IsMenuOpened )
                        await HideMenu();
                    else
                        await ShowMenu();
                }
                catch (Exception)
                {
                }
            });
        } );

        private async Task ShowMenu()
        {
            if ( this.Actions != null && Actions.Any() )
            {
                this.BlurViewIos.IsVisible = true;
                ThisPopup.BackgroundColor = Color.FromHex( "#66f1f1f1" );
                // Neither animation is awaited, so both 200 ms moves run together and IsMenuOpened
                // flips before they end; toggling again mid-animation starts the reverse moves at
                // once.
                this.ActionsListIos.TranslateTo( 0, 0, 200, Easing.Linear );
                this.ActionsListIos.FadeTo( 1, 200, Easing.CubicInOut );
                this.MenuButton.Text = "إغلاق";
                this.IsMenuOpened = true;
            }
            else
            {
                // A whitespace-only AlertMessage counts as absent, so the translated default text
                // is shown.
                if ( !string.IsNullOrWhiteSpace( this.AlertMessage ) )
                    await UserDialogs.Instance.NewAlertAsync( AlertMessage, null, "OK".Translate() );
                else
                    await UserDialogs.Instance.NewAlertAsync( "There are no items in the list".Translate(), null, "OK".Translate() );
            }
        }

        private View ActionsList()
        {
            return ActionsListIos;
        }

        static bool IsIos() => DeviceInfo.Platform == DevicePlatform.iOS;

        /// <summary>
        /// Needs no Actions check: it moves the list 300 units down while fading it out, then
        /// resets the button text and IsMenuOpened so the next toggle opens the menu.
        /// </summary>
        private async Task HideMenu()
        {
            try
            {
                this.BlurViewIos.IsVisible = false;
                ThisPopup.BackgroundColor = Color.White;
                this.ActionsListIos.TranslateTo( 0, 300, 200, Easing.Linear );
                this.ActionsListIos.FadeTo( 0, 200, Easing.CubicInOut );
                MenuButton.Text = "الإجراءات";
                this.IsMenuOpened = false;
            }
            catch ( Exception ex )
            {
            }
        }
    }
}
