/*
 * A toggleable action menu: the ShowHideMenu command opens or closes it depending on IsMenuOpened.
 * Opening shows the blur overlay, rotates MenuButton to 135 degrees and scales the action list up.
 * Closing reverses both animations, then hides the overlay. With no actions, opening shows an
 * alert instead, using AlertMessage when set or a translated fallback text.
 */
using RenbeBex.CustomRender;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using Xamanimation;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Views.LandingView
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OldMenuPopup
    {
        #region Properties

        public static readonly BindableProperty AlertMessageProperty = BindableProperty.Create(nameof(AlertMessage), typeof(string), typeof(MenuPopup));
        /// <summary>
        /// The default holds four placeholder entries wired to NoActionCommand, so the menu opens
        /// with four items even if Actions is never assigned.
        /// </summary>
        public static readonly BindableProperty ActionsProperty = BindableProperty.Create(nameof(Actions), typeof(List<CommandData>), typeof(MenuPopup), new List<CommandData>()
        {
            new CommandData(SharedCommands.NoActionCommand, "1"),
            new CommandData(SharedCommands.NoActionCommand, "2"),
            new CommandData(SharedCommands.NoActionCommand,"3"),
            new CommandData(SharedCommands.NoActionCommand, "4")
        });
        public bool IsMenuOpened { get; private set; }
        public string AlertMessage
        {
            get { return (string)GetValue(AlertMessageProperty); }
            set { SetValue(AlertMessageProperty, value); }
        }

        public List<CommandData> Actions
        {
            get { return (List<CommandData>)GetValue(ActionsProperty); }
            set { SetValue(ActionsProperty, value); }
        }

        /// <summary>
        /// IsMenuOpened changes only after the animations complete, so a tap during an animation
        /// still acts on the previous state.
        /// </summary>
        public ICommand ShowHideMenu => new AsyncCommand(async () =>
        {
            if (IsMenuOpened)
            {
                await HideMenu();
            }
            else
            {
                await ShowMenu();
            }
        });

        #endregion

        public OldMenuPopup()
        {
            InitializeComponent();
        }

        #region Methods

        private async Task ShowMenu()
        {
            // A null or empty list skips the menu entirely, leaving IsMenuOpened unchanged.
            if (Actions != null && Actions.Any())
            {

                BlurView().IsVisible = true;

                // Both animations run together, so the await ends with the 350 ms scale, after the
                // 250 ms rotation.
                await Task.WhenAll(MenuButton.RotateTo(135,250,null), ActionsList().ScaleTo(1, 350));
                IsMenuOpened = true;
            }
            else if (!string.IsNullOrWhiteSpace(AlertMessage))
            {
                await UserDialogs.Instance.NewAlertAsync(AlertMessage, null, Translate("OK"));
            }
            else
            {
                await UserDialogs.Instance.NewAlertAsync(Translate("There are no items in the list"), null, Translate("OK"));
            }
        }

        /// <summary>
        /// Returns the iOS-named element on every platform; BlurView does the same.
        /// </summary>
        private View ActionsList()
        {
            return (ActionsListIos);
        }

        private View BlurView()
        {
            return (BlurViewIos);
        }
        private static bool IsIos()
        {
            return DeviceInfo.Platform == DevicePlatform.iOS;
        }
        private async Task HideMenu()
        {
            // The overlay is hidden only after both 250 ms animations finish, so it stays visible
            // while the list shrinks.
            await Task.WhenAll(MenuButton.RotateTo(0, 250,null), ActionsList().ScaleTo(0, 250));
            BlurView().IsVisible = false;
            IsMenuOpened = false;
        }

        #endregion
    }
}
