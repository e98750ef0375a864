/*
 * A popup page lists attachment view models supplied by the caller and opens a tapped one outside
 * the app. The collection is assigned before the XAML loads, and a tap builds an address from a
 * fixed host plus the item's relative path.
 */
using RenbeBex.Common;
using RenbeBex.ViewModels.CompleteProfile;
using Rg.Plugins.Popup.Pages;
using System;
using System.Collections.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfessionalSkillAttachements : PopupPage
    {
        private ObservableCollection<ProfessionalSkillAttachementsVm> _attachements;
        public ProfessionalSkillAttachements(ObservableCollection<ProfessionalSkillAttachementsVm> data)
        {
            // Assigned before InitializeComponent so the XAML bindings find the data already in
            // place.
            this.Attachements = data;

            InitializeComponent();
        }

        public ObservableCollection<ProfessionalSkillAttachementsVm> Attachements
        {
            get { return _attachements; }

            set
            {
                if (value != _attachements)
                {
                    _attachements = value;
                    // Passing null signals that all properties changed, refreshing every binding.
                    OnPropertyChanged(null);
                }
            }
        }


        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        private void ListView_ItemTapped(object sender, ItemTappedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                var item = e.Item as ProfessionalSkillAttachementsVm;
                // Null items or items of another type are ignored.
                if (item != null)
                {
                    // AttachementUrl is appended directly after the host, with no separator added.
                    await Launcher.OpenAsync($"https://services.portal.example{item.AttachementUrl}");
                }
            });
        }
    }
}
