/*
 * Shows e-portfolio log entries of one type: the static ShowLogs command builds a page for a type
 * and pushes it through the shared navigation service. Each time the page appears it fetches that
 * type's logs for the current user and, if the response passes the shared check, assigns LogItems,
 * whose change notification refreshes bindings.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile.Logs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LogsView : ContentPage
    {
        #region Attributes
        List<EPortfolioLog> _logItems;
        readonly EPortfolioLogType _type;
        #endregion
        #region Constructors
        public LogsView(EPortfolioLogType type)
        {
            Title = type.GetDescription<EPortfolioLogType>();
            _type = type;
		    InitializeComponent();
        }
        #endregion
        #region Properties
        public List<EPortfolioLog> LogItems
        {
            get => _logItems;
            set
            {
                // Compares references, so reassigning the same list raises no notification.
                if (value == _logItems) return;
                _logItems = value;
                OnPropertyChanged(nameof(LogItems));
            }
        }
        /// <summary>
        /// Each read of this property creates a new command.
        /// </summary>
        public static AsyncCommand<EPortfolioLogType> ShowLogs { get => new AsyncCommand<EPortfolioLogType>(async (type) =>
               {
                   await SharedStatuses.NavigationService.PushAsync(new LogsView(type));
               }); }

        #endregion
        #region Events override
        protected override async void OnAppearing()
        {
            var response = await ServiceCaller.CallServiceFunction<int>(async () => {

                var client = new CommonClient();
                var logsResponse = await client.GetEPortfolioLogsAsync(SharedStatuses.Ibda.IbdaUser.ID, (int)_type, "-1");
                // If the check fails, LogItems keeps its previous value.
                if (await SharedCommands.CheckApiResponse<List<EPortfolioLog>>(logsResponse))
                {
                    LogItems = logsResponse.ResultObject;

                }
                    // The returned 0 only fills the int result; response is never read.
                    return 0;
            });

            // Runs only after the fetch completes, not before it.
            base.OnAppearing();
        }
        #endregion
    }
}
