/*
 * Details page for one request, which stores the given id on the bound view model and reloads that
 * request by id each time the page appears.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.MyRequests
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RequestDetails
    {
        public RequestDetails(long id)
        {
            InitializeComponent();
            // This must follow InitializeComponent, because ViewModel casts BindingContext and
            // setting Id throws if it is still null.
            ViewModel.Id = id;
        }

        MyRequestsViewModel ViewModel => (MyRequestsViewModel)BindingContext;
        protected override async void OnAppearing()
        {
            // This runs on every appearance, so returning to the page fetches the request again.
            await ViewModel.LoadRequestsByIdAsync();
        }
    }
}
