/*
 * Shows a requests page that, each time it appears, has the view model set as its BindingContext
 * load its data.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.MyRequests
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestsIndex : ContentPage
    {
        public RequestsIndex()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast requires BindingContext to be a RequestsViewModel.
        /// </summary>
        public RequestsViewModel ViewModel => (RequestsViewModel)BindingContext;

        protected override async void OnAppearing()
        {
            // This runs on every appearance, so returning to the page reloads the data.
            await ViewModel.InitializeDataAsync();
        }
    }
}
