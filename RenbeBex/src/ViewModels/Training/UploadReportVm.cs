/*
 * Backs a form that either creates or edits a program nomination student agreement request holding
 * a report. The constructor that is used decides the mode: it sets IsUpdateReport and supplies
 * either an empty request with the two ids or an existing request. SaveCommand sends
 * AgreementRequest through NominationStudentsClient inside ServiceCaller, using insert or update.
 * After a successful response it shows a translated confirmation and pops the page.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.TrainingService.Client;
using RenbeBex.Services.TrainingService.Contracts;
using Newtonsoft.Json.Linq;
using System.Windows.Input;
using static RenbeBex.Services.SharedStatuses.Ibda;

namespace RenbeBex.ViewModels.Training
{
    public class UploadReportVm : ViewModelBase
    {

        #region Properties

        private ProgramNominationStudentAggreementRequests _agreementRequest;
        private bool _isUpdateReport;
        private readonly int? _programId;
        private readonly int? _programNominationStudentId;
        private readonly NominationStudentsClient _nominationStudentsClient = new NominationStudentsClient();
        #endregion


        #region Constructor
        /// <summary>
        /// Insert mode starts from an empty request and keeps both ids until save, when they are
        /// written onto the request.
        /// </summary>
        public UploadReportVm(int? programId, int? programNominationStudentId)
        {
            AgreementRequest = new ProgramNominationStudentAggreementRequests();
            IsUpdateReport = false;
            _programId = programId;
            _programNominationStudentId = programNominationStudentId;

        }

        /// <summary>
        /// Update mode edits the request passed in, and both id fields stay null because the update
        /// path never reads them.
        /// </summary>
        public UploadReportVm(ProgramNominationStudentAggreementRequests agreementRequest)
        {
            IsUpdateReport = true;
            AgreementRequest = agreementRequest;
        }

        #endregion

        #region Getters && Setters
        public bool IsUpdateReport
        {
            get => _isUpdateReport;
            set => SetProperty(ref _isUpdateReport, value);
        }

        public ProgramNominationStudentAggreementRequests AgreementRequest
        {
            get => _agreementRequest;
            set => SetProperty(ref _agreementRequest, value);
        }

        #endregion


        public ICommand SaveCommand => new AsyncCommand(async () =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                ApiResult result;
                // In update mode the request is sent unchanged. In insert mode the program,
                // nomination student and creator are filled in first, with the creator built from
                // the current user's ID.
                if (IsUpdateReport)
                {
                    result = await _nominationStudentsClient.UpdateProgramNominationStudentAggreementRequestsAsync(AgreementRequest);
                }
                else
                {
                    AgreementRequest.Program = new Program { ID = _programId };
                    AgreementRequest.ProgramNominationStudentId = _programNominationStudentId;
                    AgreementRequest.CreatedBy = new User { UserId = IbdaUser.ID, ID = IbdaUser.ID };
                    result = await _nominationStudentsClient.InsertProgramNominationStudentAggreementRequestsAsync(AgreementRequest);
                }
                // The alert and the page pop happen only when CheckApiResponse reports success, so
                // a failed save leaves the form open for another try.
                if (await result.CheckApiResponse<JToken>())
                {
                    await UserDialogs.Instance.NewAlertAsync(TranslateExtension.Translate("saved"), TranslateExtension.Translate("Upload Report File"), TranslateExtension.Translate("OK"));

                    await NavigationService.PopAsync();
                }

                // The 0 returned here carries no result, because the outcome has already been
                // handled above.
                return 0;

            });
        });
    }
}
