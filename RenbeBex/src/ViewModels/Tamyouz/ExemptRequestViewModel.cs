/*
 * Drives the fee exemption request page for the signed-in user. InitializeDataAsync loads the
 * user's existing exemption request and sets the HasRequest, IsRejected, CanEdit and CanCancel
 * flags from its ExemptionStatusCode. If no request is found, it uses a blank request with every
 * flag false. ConfirmAccept inserts a new request, ConfirmEdit resubmits the loaded one, and
 * ConfirmCancel cancels it. Each of these commands first clears unused report URLs, then looks up
 * the student's registration to get RegistrationID, calls the exemption client, and pops the page
 * on success. InitializeDataAsync must run first, because the commands work on the CurrentRequest
 * it sets.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ContentsService;
using RenbeBex.Services.General;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TamayuzService.Client;
using RenbeBex.Services.TamayuzService.Client.Client;
using RenbeBex.Services.TamayuzService.Contracts;
using RenbeBex.Views.Service;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Tamyouz
{
    public class ExemptRequestViewModel : NotifyPropertyChange
    {
        private LookupValue _isSaudiSelectedChoice;

        private ExemptFeeRequest _request;
        /// <summary>
        /// The request the page binds to. Commands send this same object to the server, so the
        /// flags and fields set here are the ones that get submitted.
        /// </summary>
        public ExemptFeeRequest CurrentRequest
        {
            get => _request;
            set => SetProperty(ref _request, value);
        }


        private readonly UserService _userService = new UserService();

        ExemptFeeRequestsClient exemptRequestClient = new ExemptFeeRequestsClient();


        private Registeration _registration;
        public Registeration CurrentRegistration
        {
            get => _registration;
            set => SetProperty(ref _registration, value);
        }

        RegisterationClient reqClient = new RegisterationClient();

        private User _user;
        public User CurrentUser
        {
            get => _user;
            set => SetProperty(ref _user, value);
        }

        public ExemptRequestViewModel()
        {
            // Takes the shared user once at construction. Later changes to
            // SharedStatuses.Ibda.IbdaUser are not seen through CurrentUser, and the commands use
            // CurrentUser.ID.
            CurrentUser = SharedStatuses.Ibda.IbdaUser;
        }


        public async Task InitializeDataAsync()
        {
            // Gives the bindings a non-null request while the service call is pending.
            CurrentRequest = new ExemptFeeRequest();
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    // The current user's ID is the only argument here tied to this user. The -1
                    // and null arguments are passed through to the client unchanged.
                    var apiresult = await exemptRequestClient.GetExemptFeeRequestsAsync(-1,SharedStatuses.Ibda.IbdaUser.ID,null,null,null);

                    if (apiresult.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        // ResultObject is turned back into JSON text and parsed as a list of
                        // requests.
                        var result = JsonConvert.DeserializeObject<List<ExemptFeeRequest>>(apiresult.ResultObject.ToString());

                        if (result != null && result.Any())
                        {
                            // If the server returns several requests, only the first one drives
                            // the page.
                            CurrentRequest = result.FirstOrDefault();
                            CurrentRequest.HasRequest = true;
                           
                            // A returned request (ESC04) counts as both rejected and editable. A
                            // request with ESC03 is rejected but cannot be edited or cancelled.
                            CurrentRequest.IsRejected =
                               CurrentRequest.ExemptionStatusCode == "ESC03" || CurrentRequest.ExemptionStatusCode == "ESC04";// مرفوض او مسترجع

                            CurrentRequest.CanEdit = CurrentRequest.ExemptionStatusCode == "ESC04";   // مسترجع

                            CurrentRequest.CanCancel =
                                CurrentRequest.ExemptionStatusCode == "ESC01"; // تحت الاجراء

                            return 0;
                        }
                    }


                    // Reached when the result code is not Founded or the list is empty or null.
                    // The page then shows the no-request state, with no edit or cancel actions.
                    CurrentRequest = new ExemptFeeRequest();
                    CurrentRequest.HasRequest = false;
                    CurrentRequest.IsRejected = false;
                    CurrentRequest.CanEdit = false;
                    CurrentRequest.CanCancel = false;
                    return 0;
                }
                catch (Exception ex)
                {
                    return 0;
                }
            }, true);
        }


        /// <summary>
        /// Runs before every submit. For each supporting condition whose flag is not exactly true
        /// (false or null), it clears the matching report URL so a leftover attachment is not sent.
        /// For example, if IsSonsOfMartyrs is null, SonsOfMartyrsReportURL becomes empty.
        /// </summary>
        private bool Validate()
        {
            string validResult = "";
            if (CurrentRequest.IsFamiliesRegisteredInSocialSecurity != true)
            {
                CurrentRequest.FamiliesRegisteredInSocialSecurityReportURL = string.Empty;
            }

            if (CurrentRequest.IsRelatedToCharities != true)
            {
                CurrentRequest.RelatedToCharitiesReportURL = string.Empty;
            }

            if (CurrentRequest.IsSonsOfMartyrs != true)
            {
                CurrentRequest.SonsOfMartyrsReportURL = string.Empty;
            }

            if (CurrentRequest.IsHavingLegalStatusAsInsolvencyInstrument != true)
            {
                CurrentRequest.HavingLegalStatusAsInsolvencyInstrumentReportURL = string.Empty;
            }

            bool Isvalid = validResult == "";
            if (!Isvalid)
            {
                // The alert is shown only when validResult holds a message.
                UserDialogs.Instance.Alert(validResult, "خطأ", "حسناً");
            }
            return Isvalid;
        }


        public IAsyncCommand SearchForUserCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                    });
                });
            }
        }

        /// <summary>
        /// Submits the current request as a new record.
        /// </summary>
        public IAsyncCommand ConfirmAccept
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // The loading dialog opens before validation, so every early return below must
                    // hide it again.
                    UserDialogs.Instance.ShowLoading("جاري الإرسال ...");

                    if (!Validate())
                    {
                        UserDialogs.Instance.HideLoading();
                        return;
                    }

                    // The registration is fetched again on every submit, with 0 as the second
                    // argument. If the result is not Founded, the server's message is shown and
                    // nothing is sent.
                    var req = await reqClient.GetStudentRegisterationAsync(CurrentUser.ID, 0);

                    if (req.ResultCode != GenericAPIResultEnum.Founded.ResultCode)
                    {
                        UserDialogs.Instance.HideLoading();
                        await Application.Current.MainPage.DisplayAlert("خطأ", req.ResultMessage, "إغلاق");
                        return;
                    }

                    // Resetting ID to 0 makes the insert create a new record, even if
                    // CurrentRequest was filled from a previously loaded request.
                    CurrentRequest.ID = 0;
                    CurrentRequest.CreatedBy = CurrentUser.ID;
                    CurrentRequest.RegistrationID = req.ResultObject.ID;
                    var apiresult = await exemptRequestClient.InsertExemptFeeRequestAsync(CurrentRequest);
                    UserDialogs.Instance.HideLoading();
                    if (apiresult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        await Application.Current.MainPage.DisplayAlert("تمت العملية بنجاح", "لقد تم استلام طلبك وهو قيد المراجعة من قبل الإدارة", "الرجوع للرئيسية");
                       
                        await SharedStatuses.NavigationService.PopAsync();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("خطأ", apiresult.ResultMessage, "إغلاق");
                    }
                });
            }
        }

        /// <summary>
        /// Resubmits the loaded request. It keeps its ID, so the update targets the existing
        /// record.
        /// </summary>
        public IAsyncCommand ConfirmEdit
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    UserDialogs.Instance.ShowLoading("جاري الإرسال ...");

                    if (!Validate())
                    {
                        UserDialogs.Instance.HideLoading();
                        return;
                    }

                    var req = await reqClient.GetStudentRegisterationAsync(CurrentUser.ID, 0);

                    if (req.ResultCode != GenericAPIResultEnum.Founded.ResultCode)
                    {
                        UserDialogs.Instance.HideLoading();
                        await Application.Current.MainPage.DisplayAlert("خطأ", req.ResultMessage, "إغلاق");
                        return;
                    }

                    CurrentRequest.CreatedBy = CurrentUser.ID;
                    CurrentRequest.RegistrationID = req.ResultObject.ID;
                    // Sets the status back to under processing, so after a successful update a
                    // reload would give CanCancel true and CanEdit false.
                    CurrentRequest.ExemptionStatusCode = "ESC01"; // تحت الاجراء
                    var apiresult = await exemptRequestClient.UpdateExemptFeeRequestsAsync(CurrentRequest);
                    UserDialogs.Instance.HideLoading();
                    if (apiresult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        await Application.Current.MainPage.DisplayAlert("تمت العملية بنجاح", "لقد تم استلام طلبك وهو قيد المراجعة من قبل الإدارة", "الرجوع للرئيسية");
                     
                        await SharedStatuses.NavigationService.PopAsync();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("خطأ", apiresult.ResultMessage, "إغلاق");
                    }
                });
            }
        }

        /// <summary>
        /// Cancels the user's request. It identifies the request only by registration and creator,
        /// not by the request's own ID.
        /// </summary>
        public IAsyncCommand ConfirmCancel
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    UserDialogs.Instance.ShowLoading("جاري الإرسال ...");

                    if (!Validate())
                    {
                        UserDialogs.Instance.HideLoading();
                        return;
                    }

                    var req = await reqClient.GetStudentRegisterationAsync(CurrentUser.ID, 0);

                    if (req.ResultCode != GenericAPIResultEnum.Founded.ResultCode)
                    {
                        UserDialogs.Instance.HideLoading();
                        await Application.Current.MainPage.DisplayAlert("خطأ", req.ResultMessage, "إغلاق");
                        return;
                    }

                    CurrentRequest.CreatedBy = CurrentUser.ID;
                    CurrentRequest.RegistrationID = req.ResultObject.ID;
                    // The casts apply to values just assigned from the registration result and the
                    // current user.
                    var apiresult = await exemptRequestClient.CancelExemptionRequestAsync((int)CurrentRequest.RegistrationID, (long)CurrentRequest.CreatedBy);
                    UserDialogs.Instance.HideLoading();
                    if (apiresult.ResultCode == GenericAPIResultEnum.Succeeded.ResultCode)
                    {
                        await Application.Current.MainPage.DisplayAlert("تمت العملية بنجاح", "لقد تم استلام طلبك وهو قيد المراجعة من قبل الإدارة", "الرجوع للرئيسية");
                    
                        await SharedStatuses.NavigationService.PopAsync();
                    }
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("خطأ", apiresult.ResultMessage, "إغلاق");
                    }
                });
            }
        }
    }
}
