using System.Collections.Generic;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using System.Windows.Input;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.Qiyas;
using RenbeBex.Views.Qiyas;

namespace RenbeBex.ViewModels.Qiyas
{
    /// <summary>
    /// The Qiyas grade: the request (the student's and guardian's contacts) sends a code by SMS;
    /// the code shows the grade, the programs it qualifies for and what the grades mean.
    /// </summary>
    public class QiyasRequestPageVm : ViewModelBase
    {
        private readonly QiyasClient _client = new QiyasClient();
        private string _qiyasGrade, _smsCode;
        private List<QualifiedProgram> _qualifiedPrograms;
        private List<GradeExplanation> _explainGradesItems;

        /// <summary>
        /// Read once, when the view model is built. A user with no mobile leaves this null, and the
        /// mobile check below then rejects it.
        /// </summary>
        public string PhoneNumber { get; set; } = SharedStatuses.Ibda.IbdaUser?.Mobile;
        public string GuardianName { get; set; }
        public string GuardianPhone { get; set; }
        public string SmsCode { get => _smsCode; set => SetProperty(ref _smsCode, value); }
        public bool IsSmsCodeValid { get; set; }
        public string QiyasGrade { get => _qiyasGrade; set => SetProperty(ref _qiyasGrade, value); }
        public List<QualifiedProgram> QualifiedPrograms { get => _qualifiedPrograms; set => SetProperty(ref _qualifiedPrograms, value); }
        public List<GradeExplanation> ExplainGradesItems { get => _explainGradesItems; set => SetProperty(ref _explainGradesItems, value); }

        public ICommand RequestQiyasResultCommand => new AsyncCommand(async () =>
        {
            // Only the student's mobile is checked. The guardian's name and mobile are sent as
            // typed, even when empty.
            if (!Validator.NotNullValidSaudiMobileNumber(PhoneNumber))
            {
                await UserDialogs.Instance.NewAlertAsync("* Mobile number must be typed correctly".Translate(), "Error".Translate(), "OK".Translate());
                return;
            }
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var response = await _client.SendVerificationCodeAsync(new QiyasRequest
                {
                    UserId = SharedStatuses.Ibda.IbdaUser.ID, Mobile = PhoneNumber, GuardianName = GuardianName, GuardianMobile = GuardianPhone
                });
                // The code page opens only when the send succeeded. It gets this same view model,
                // so SmsCode and the results bind here.
                if (await response.CheckApiResponse(showSuccessMessage: false))
                    await SharedStatuses.NavigationService.PushAsync(new QiyasVerificationCodePage(this));
                return 0;
            }, true);
        });

        public ICommand ShowQiyasResultCommand => new AsyncCommand(async () =>
        {
            await FireValidation();
            // IsSmsCodeValid is read right after FireValidation, so the validation must have set
            // it by then.
            if (!IsSmsCodeValid)
                return;
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var response = await _client.GetQiyasResultAsync(SharedStatuses.Ibda.IbdaUser.ID, SmsCode);
                if (await response.CheckApiResponse(showErrorMessage: true, showSuccessMessage: false))
                {
                    // All three result properties are set before the result page is pushed, so the
                    // page binds to filled values.
                    QiyasGrade = response.ResultObject.Grade;
                    QualifiedPrograms = response.ResultObject.QualifiedPrograms;
                    ExplainGradesItems = response.ResultObject.ExplainGrades;
                    await SharedStatuses.NavigationService.PushAsync(new QiyasResultPage(this));
                }
                return 0;
            }, true);
        });
    }
}
