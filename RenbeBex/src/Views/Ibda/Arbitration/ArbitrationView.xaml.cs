/*
 * Loads arbitration criteria whenever the page's binding context becomes an ArbitrationVm; the
 * handler is attached before InitializeComponent so a context set while the XAML loads is also
 * handled.
 */
using RenbeBex.ViewModels.Ibda;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Ibda.Arbitration
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ArbitrationView : ContentPage
    {
        public ArbitrationView()
        {
            BindingContextChanged += ArbitrationView_BindingContextChanged;
            InitializeComponent();
        }

        private async void ArbitrationView_BindingContextChanged(object sender, EventArgs e)
        {
            // A null context or any other type is ignored, and each new ArbitrationVm triggers
            // another load.
            if (this.BindingContext as ArbitrationVm is ArbitrationVm vm)
            {
                await vm.LoadArbitrationCriteria();
            }
        }
    }
}
