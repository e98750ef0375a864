using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.ResearchSupportService.Client;
using RenbeBex.Services.ResearchSupportService.Contracts;
using RenbeBex.ViewModels;
using RenbeBex.ViewModels.ResearchSupport;
using RenbeBex.Views.Service;

namespace RenbeBex.Views.ResearchSupport.ConsultationRequest
{
    /// <summary>
    /// طلب استشارة بحثية
    /// </summary>
    public class ResearchSupportConsultationRequest : WizardContainerView
    {
        public ResearchSupportConsultationRequest(ResearchSupportConsultationRequestVm vm) : base(vm) { }
    }

    /// <summary>
    /// Collects the user data and the required consultation and sends them as a new consultation
    /// support request or as an edit.
    /// </summary>
    public class ResearchSupportConsultationRequestVm : ResearchSupportBaseRequestVm
    {
        public string ConsultationNumber { get; set; }
        public string SuccessMessage { get; set; }

        public override string Title => "Consultation Request".Translate();

        public override string[] StepIndicatorTitles => new[] { "User Information".Translate(), "The required consultation".Translate() };

        /// <summary>
        /// MoveToNext after a successful send must land on SuccessSendRequest, so it has to stay
        /// right after _ConsultationPart.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof(_SharedReadOnlyPart), true),
            new WizardViewNavigationStatus(typeof(_SharedDataStep), false),
            new WizardViewNavigationStatus(typeof(_ConsultationPart), true),
            new WizardViewNavigationStatus(typeof(SuccessSendRequest), false)
        };

        public ICommand ValidatePersonalData1AndGoNextCommand => new AsyncCommand(async () =>
        {
            // The wizard advances only when ValidatePersonalData1 returns true. Otherwise the user
            // stays on this step.
            if (await UserDataVm.ValidatePersonalData1())
                MoveToNext.Execute(null);
        });

        public IAsyncCommand ValidateConsultationDataAndSendCommand => new AsyncCommand(async () =>
        {
            // Only these two consultation fields are checked here. The user data was checked on
            // the earlier step.
            if (!Validator.IsFilled(ConsultationRequestVm.SearchTitle) || !Validator.IsFilled(ConsultationRequestVm.RequiredConsultation))
            {
                await UserDialogs.Instance.NewAlertAsync("* Research name and the required consultation must be entered".Translate(), "Error".Translate(), "OK".Translate());
                return;
            }

            await ServiceCaller.CallServiceFunction(async () =>
            {
                // A local function, so RequestedBy and ModifiedBy each get their own SystemUsers
                // object built from the same data.
                SystemUsers user() => new SystemUsers
                {
                    UserId = UserDataVm.UserId, Fullname = UserDataVm.FullName, Email = UserDataVm.Email, NationalId = UserDataVm.IdentificationNumber,
                    Mobile = UserDataVm.MobileNumber, Nationality = UserDataVm.Nationality, BirthDate = UserDataVm.DateOfBirth
                };
                var entity = new ConsultationSupportRequest
                {
                    Id = Id,
                    Address = UserDataVm.Address,
                    Employer = UserDataVm.Employer,
                    Specialization = UserDataVm.Specialization,
                    EducationalLevel = UserDataVm.Qualification?.Name,
                    ResearchTitle = ConsultationRequestVm.SearchTitle,
                    RequestedConsultation = ConsultationRequestVm.RequiredConsultation,
                    RequestedBy = user(),
                    ModifiedBy = IsEdit ? user() : null,
                    CreatedOn = DateTime.Now,
                    RequestType = new LookUp { Id = 3, Value = "Consultation support request".Translate() },
                    Status = new LookUp { Id = 1, Value = "Received".Translate() }
                };

                var client = new RequestsClient();
                // An edit updates the request under its existing Id. Otherwise a new request is
                // inserted.
                var response = !IsEdit
                    ? await client.InsertConsultationSupportRequestAsync(entity)
                    : await client.UpdateConsultationSupportRequestAsync(entity);

                // The pipe-separated codes go to CheckApiResponse with the response. The wizard
                // moves on only when it returns true.
                if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02"))
                {
                    // On edit the number shown is the request's own Id. On insert it is taken from
                    // response.MoreDetails.
                    ConsultationNumber = IsEdit ? entity.Id.ToString() : response.MoreDetails;
                    SuccessMessage = IsEdit ? "The consultation request was successfully modified".Translate() : "A consultation request has been received".Translate();
                    MoveToNext.Execute(null);
                }
                return 0;
            });
        });

        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }
    }
}
