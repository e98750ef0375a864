using System.Collections.Generic;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.ViewModels.Home;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Home
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactUsView : ContentPage
    {
        /// <summary>
        /// A new list on every read. The Ids are sent as MessageType and are listed in display
        /// order, not Id order.
        /// </summary>
        public List<LookupValue> Types => new List<LookupValue>
        {
            new LookupValue { Id = 2, Name = "Query".Translate() },
            new LookupValue { Id = 5, Name = "Comment".Translate() },
            new LookupValue { Id = 3, Name = "Suggestion".Translate() },
            new LookupValue { Id = 6, Name = "Other".Translate() },
        };

        public ContactUsView()
        {
            InitializeComponent();
            // Runs each time the page appears, not only the first time.
            Appearing += async (s, e) => await Vm.LoadInitials();
        }
    }
}
