/*
 * Popup page that takes a list of follow-up settings, keeps only the entries whose ID is 30, and
 * then builds its XAML interface.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.Services.TamayuzService.Contracts;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.AdvisorySessions
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SessionInstructionsPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public List<CurrentFollowUpSettings> Instructions { get; }

        public SessionInstructionsPopup(List<CurrentFollowUpSettings> instructions)
        {
            // A null input leaves Instructions null rather than empty; the filter runs before
            // InitializeComponent, so the XAML sees the filtered list during setup.
            Instructions = instructions?.Where(x => x.ID == 30)?.ToList();

            InitializeComponent();
        }
    }
}
