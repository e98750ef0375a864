/*
 * Popup page that passes a transportation flag and course id to its view model, which it reads
 * from BindingContext. The view model loads asynchronously each time the page appears.
 */
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Training.Transportation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TransportationRequestPopup : PopupPage
    {
        public TransportationRequestPopup(bool needTransportation, int courseId)
        {
            // The values below are set only after InitializeComponent, since ViewModel reads
            // BindingContext.
            InitializeComponent();
            ViewModel.NeedTransportation = needTransportation;
            ViewModel.CourseId = courseId;
        }

        /// <summary>
        /// This runs on every appearance, so InitializeAsync runs again each time the popup is
        /// shown.
        /// </summary>
        protected override async void OnAppearing()
        {
            await ViewModel.InitializeAsync();
        }

        #region ViewModel

        /// <summary>
        /// A BindingContext of any other type throws InvalidCastException here.
        /// </summary>
        TransportationRequestViewModel ViewModel => (TransportationRequestViewModel)BindingContext;

        #endregion
    }
}
