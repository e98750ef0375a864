/*
 * Loads the list of years from IbdaService, selects the last one, and fetches that year's winner
 * groups for display. Loading starts in the constructor: years come first, then the year is
 * selected, and the SelectedYear setter triggers the winners fetch. Picking another year through
 * the popup reloads the winners the same way. Commands open the year picker and a details popup
 * for a tapped winner.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models.Ibda;
using RenbeBex.Services.IbdaService;
using RenbeBex.Views.Ibda.Winners;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.ViewModels.Ibda
{
    public class IbdaWinnersVm : ViewModelBase
    {
        private readonly IbdaService _ibdaService;

        public IbdaWinnersVm()
        {
            _ibdaService = new IbdaService();
            // This call is not awaited, so the constructor returns before the years and winners
            // arrive, and the bound properties fill in as the calls finish.
            LoadWinnersInLastYear();
        }

        async Task LoadWinnersInLastYear()
        {
            await LoadYears();
            // Assigning through the property rather than the field is what starts LoadWinners.
            SelectedYear = Years.LastOrDefault();
        }

        public Command OpenYearSelection
        {
            get
            {
                return new Command(async () =>
                {
                    await SharedCommands.ShowSelectItemPopup(TranslateExtension.Translate("Select Year"), TranslateExtension.Translate("Close"), Years, "YearName", null, null);
                });
            }
        }
        public Command ShowWinnerDetailsPopup
        {
            get
            {
                return new Command(async (selectedItem) =>
                {
                    // The as cast yields null for any parameter that is not a WinnerData, and that
                    // null is passed on to the popup.
                    await NavigationService.PushPopupAsync(new WinnerDetailsPopup((selectedItem as WinnerData)));
                });
            }
        }

        List<Year> _years;
        public List<Year> Years
        {
            get => _years;
            set => SetProperty(ref _years, value);
        }

        Year _selectedYear;
        public Year SelectedYear
        {
            get => _selectedYear;
            set => SetProperty(ref _selectedYear, value, onChanged: LoadWinners);
        }
        async void LoadWinners()
        {
            // Setting an empty list first clears the previous year's groups while the new fetch is
            // pending.
            Winners = new List<WinnersGroup>();
            Winners = await _ibdaService.GetWinners(SelectedYear);
        }
        List<WinnersGroup> _winners;
        public List<WinnersGroup> Winners
        {
            get => _winners;
            set => SetProperty(ref _winners, value);
        }

        async Task LoadYears()
        {
            if (Years == null || !Years.Any())
            {
                Years = (await _ibdaService.LoadYears()).ResultObject;
            }
        }
    }
}
