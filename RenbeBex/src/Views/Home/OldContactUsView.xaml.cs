/*
 * Xamarin.Forms page that exposes a fixed set of translated lookup entries and, when its binding
 * context becomes a ContactUsVm, asks that view model to load its initial data.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.ViewModels.Home;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OldContactUsView : ContentPage
    {
        /// <summary>
        /// Each read builds a new list and translates the names again.
        /// </summary>
        public List<LookupValue> Types => new List<LookupValue>
        {
            new LookupValue{Id=2,Name="Query".Translate()},
            new LookupValue{Id=5,Name="Comment".Translate()},
            new LookupValue{Id=3,Name="Suggestion".Translate()},
            new LookupValue{Id=6,Name="Other".Translate()},
        };

        public OldContactUsView()
        {
            // Subscribing before InitializeComponent means a binding context set during it would
            // still reach the handler.
            BindingContextChanged += ContactUsView_BindingContextChanged;
            InitializeComponent();
        }

        async void ContactUsView_BindingContextChanged(object sender, System.EventArgs e)
        {
            // Null or any other context type is ignored.
            if (BindingContext is ContactUsVm vm)
                await vm.LoadInitials();
        }
    }
}
