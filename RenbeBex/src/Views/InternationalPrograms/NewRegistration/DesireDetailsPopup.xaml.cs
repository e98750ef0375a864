/*
 * Shows a DesirePrograms record in a popup page and closes it by popping the popup stack; Model is
 * assigned after InitializeComponent, so its change notification is raised once the XAML elements
 * exist.
 */
using RenbeBex.Services.Sofraa;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.NewRegistration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DesireDetailsPopup : PopupPage
    {
        DesirePrograms _model = new DesirePrograms();
        public DesireDetailsPopup(DesirePrograms desire)
        {
            InitializeComponent();
            Model = desire;
        }
        public DesirePrograms Model
        {
            get => _model;
            set
            {
                _model = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Every read builds a new Command, which reuses the click handler with null arguments that
        /// it ignores.
        /// </summary>
        public Command CloseButtonCommand => new Command(() => { Button_Clicked(null, null); });

        private async void Button_Clicked(object sender, EventArgs e)
        {
            // Removes whichever popup is currently on top of the popup stack.
            await PopupNavigation.Instance.PopAsync();
        }
    }
}
