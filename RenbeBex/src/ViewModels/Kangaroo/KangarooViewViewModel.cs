/*
 * Holds the signed-in user's Kangaroo registration and the commands that act on it.
 * InitializeDataAsync fills CurrentRegistration, either from a passed object or from the
 * registrations service. The edit and payment commands read that property, so it must be set
 * before they run. Both payment commands open a web-view popup and hook its Disappearing event,
 * which reloads the registration so the page shows any payment made in the popup. Every command
 * sends its service work through ServiceCaller.CallServiceFunction.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.Kangaroo.Contracts;
using RenbeBex.Services.Kangaroo.Client;
using static RenbeBex.Services.SharedStatuses.Ibda;
using RenbeBex.UserControls;
using RenbeBex.Views.Kangaroo.StudentRegistration;
using RenbeBex.Views.Service;
using RenbeBex.Views.WebViews.Payment;

using Rg.Plugins.Popup.Services;

using Xamarin.Forms;

namespace RenbeBex.ViewModels.Kangaroo
{
    public class KangarooViewViewModel : NotifyPropertyChange
    {
        RegistrationsToExamViewModel _registration;
        /// <summary>
        /// Read by every command below; the payment commands dereference it, so a null value makes
        /// them throw a NullReferenceException.
        /// </summary>
        public RegistrationsToExamViewModel CurrentRegistration
        {
            get => _registration;
            set => SetProperty(ref _registration, value);
        }

        // Kangaroo Service Client
        RegistrationsClient registrationsClient = new RegistrationsClient();

        public KangarooViewViewModel() { }

        /// <summary>
        /// A passed registration is used as it is and no service call is made. Otherwise the user's
        /// registrations are fetched with IbdaUser.ID and -1 for the other arguments, and the first
        /// result becomes current. Any exception, including one from indexing an empty result list,
        /// is caught and ignored, so CurrentRegistration keeps its previous value.
        /// </summary>
        public async Task InitializeDataAsync(RegistrationsToExamViewModel oldRegisteration = null)
        {
            try
            {
                // if data passed in row for main registration object
                if(oldRegisteration != null)
                {
                    CurrentRegistration = oldRegisteration;

                    return;
                }



                var studentsRegistrationsResponse = await registrationsClient
                    .GetRegistrationsToExamAsync(-1, IbdaUser.ID, -1, -1);

                // A failed result code leaves the current registration as it was.
                if (studentsRegistrationsResponse.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    var currentRegistration = studentsRegistrationsResponse.ResultObject[0];

                    CurrentRegistration = currentRegistration;
                }
            }
            catch (Exception)
            {
            }
        }

        public ICommand EditRegistrationCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                //Get Registration Open Close Status
                var isRegistrationOpenCloseStatusResponse = await registrationsClient
                    .GetRegistrationOpenCloseStatusAsync().ConfigureAwait(true);

                // The command goes on only when the status response passes CheckApiResponseShort;
                // otherwise it returns without navigating.
                if (await SharedCommands.CheckApiResponseShort(isRegistrationOpenCloseStatusResponse, "OPP00").ConfigureAwait(true))
                {
                    // A null status counts as closed, so the service message is shown and the edit
                    // form never opens.
                    var isRegistrationOpen = isRegistrationOpenCloseStatusResponse
                    .ResultObject ?? false;
                    if (!isRegistrationOpen)
                    {
                        Acr.UserDialogs.UserDialogs.Instance.Alert(isRegistrationOpenCloseStatusResponse.ResultMessage, "خطأ");
                        return 0;
                    }

                    // A new wizard view model is filled from the current registration before the
                    // page is built, so the edit form opens with the existing data.
                    var StudentRegistration = new StudentRegistrationVm();
                    await StudentRegistration.InitializeDataAsync(CurrentRegistration).ConfigureAwait(true);

                    await UiHelper.ReplaceTopPage(SharedStatuses.NavigationService, new ServicePage(
                new StudentRegistrationView(StudentRegistration), ServiceType.NoService, null), 1).ConfigureAwait(true);
                }
                // CallServiceFunction needs a delegate that returns a value; this command does not
                // use the 0.
                return _ = 0;
            }).ConfigureAwait(true);
        });

        public ICommand StartPaymentCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // This builds a new invoice keyed by the registration's ID. ViewPayment below
                // reopens an existing session keyed by BillsSessionID, and both send the same
                // ServicesID and user.
                InvoiceDataModel invoiceData = new InvoiceDataModel()
                {
                    ServicesID = 7,
                    UserId = IbdaUser.ID,
                    SystemUniqueID = CurrentRegistration.ID,
                };

                var sessionResponse = await registrationsClient.GeneratePaymentAsync(invoiceData);
                if (sessionResponse.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    // Get And display Session
                    var sessionResult = sessionResponse.ResultObject;
                    await LoadingPopup.Show(string.Empty);

                    var page = new HybridWebViewPopup(sessionResult, ServicesVariables.kangaroo);

                    // Each popup gets its own subscription, so closing it triggers one reload of
                    // the registration.
                    page.Disappearing += PaymentPage_Disappearing;

                    await LoadingPopup.Hide();
                    await PopupNavigation.Instance.PushAsync(page);
                }
                else
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                }
                return _ = 0;
            }).ConfigureAwait(true);
        });

        public ICommand ViewPaymentCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                InvoiceDataModel invoiceData = new InvoiceDataModel()
                {
                    ServicesID = 7,
                    UserId = IbdaUser.ID,
                    SystemUniqueID = CurrentRegistration.BillsSessionID,
                };

                var sessionResponse = await registrationsClient.GetSessionDataAsync(invoiceData);
                if (sessionResponse.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                {
                    // Get And display Session
                    var sessionResult = sessionResponse.ResultObject;
                    await LoadingPopup.Show(string.Empty);

                    var page = new HybridWebViewPopup(sessionResult, ServicesVariables.kangaroo);

                    page.Disappearing += PaymentPage_Disappearing;

                    await LoadingPopup.Hide();
                    await PopupNavigation.Instance.PushAsync(page);
                }
                else
                {
                    Acr.UserDialogs.UserDialogs.Instance.Alert("تعذر إصدار الفاتورة", "خطأ");
                }
                return _ = 0;
            }).ConfigureAwait(true);
        });

        /// <summary>
        /// Runs on the main thread because it shows popups. InitializeDataAsync is called without
        /// await and with no argument, so it always fetches again from the service. The loading
        /// popup stays for a fixed 500 ms and then hides, whether or not that fetch has finished.
        /// </summary>
        private void PaymentPage_Disappearing(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                await LoadingPopup.Show("جاري إعادة تحميل البيانات");

                InitializeDataAsync();

                await Task.Delay(500);

                await LoadingPopup.Hide();
            });
        }

    }
}
