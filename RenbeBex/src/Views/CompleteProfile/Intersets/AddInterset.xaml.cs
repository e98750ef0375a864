/*
 * Xamarin.Forms page that creates its own interests view model before loading its XAML, and
 * exposes it through a property that raises a change notification only when a different instance
 * is assigned.
 */
using RenbeBex.ViewModels.CompleteProfile;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Intersets
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddInterset : ContentPage
    {
        private InterestsVm _interestsVm;

        public AddInterset()
        {
            // Assigned before InitializeComponent, so the property already holds an instance while
            // the XAML loads.
            InterestsVm = new InterestsVm();

            InitializeComponent();
        }

        public InterestsVm InterestsVm
        {
            get { return _interestsVm; }
            set
            {
                // Assigning the current instance again returns early and raises no notification.
                if (value == _interestsVm)
                    return;
                _interestsVm = value;
                OnPropertyChanged(nameof(InterestsVm));
            }
        }
    }
}
