/*
 * Shows a popup listing the program handouts for one registration. When the popup appears, it
 * looks up the current period from the registration and fetches that registration's handouts
 * through the service wrapper. If the response passes the shared check, the handouts are published
 * through HandoutsList, whose change notification refreshes the bindings. The registration must be
 * passed to the constructor before the popup appears. GoBackCommand closes every open popup on the
 * main thread.
 */
using RenbeBex.Helpers;
using FluentValidation.Results;
using RenbeBex.Common;
using RenbeBex.Services;
using RenbeBex.Services.TamayuzService.Client;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Services.TamayuzService.Contracts;

namespace RenbeBex.Views.Tamyouz.ProgramHandouts
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TamyouzProgramHandoutsPopup 
    {
        #region Fields

        private List<HandoutsItem> _handoutsList;
        #endregion

        #region Constructor
        private readonly Registeration registration;

        public TamyouzProgramHandoutsPopup(Registeration registration)
        {
            InitializeComponent();
            this.registration = registration;
        }
        #endregion

        #region Properties
        public List<HandoutsItem> HandoutsList
        {
            get => _handoutsList;
            set
            {
                // The comparison is by reference, so assigning the same list instance again, even
                // after its items change, raises no notification.
                if (value == _handoutsList)
                    return;

                _handoutsList = value;
                // Passing null signals that every property may have changed, so all bindings on
                // the popup re-read their values.
                OnPropertyChanged(null);
            }
        }
        #endregion

        #region Application LifeCycle Methods
        protected override async void OnAppearing()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                await TamyouzHelper.GetCurrentPeriodId(registration.SystemPeriodIdAsInt);
                var c = new ProgramHandoutClient();
                var handoutsListResponse = await c.GetUserProgramHandoutAsync(-1, registration.ID);
                // If the check fails, HandoutsList keeps its previous value.
                if (await SharedCommands.CheckApiResponse(handoutsListResponse))
                {
                    HandoutsList = handoutsListResponse.ResultObject;
                }
                return 0;
            });
        }

        public Command GoBackCommand
        {
            get
            {
                // A new Command is built each time this property is read.
                return new Command(async () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        try
                        {
                            // Any exception from closing the popups is caught and ignored.
                            await SharedStatuses.NavigationService.PopAllPopupAsync();
                        }
                        catch (Exception)
                        {
                        }
                    });
                });
            }
        }
        #endregion
    }
}
