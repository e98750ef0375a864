/*
 * Runs a four-screen wizard that collects a user's details and research data, then submits them as
 * an information support request. The view class only passes its view model to the
 * WizardContainerView base. The view model supplies the title, the step titles and the screen
 * list. Its commands first run validation on UserDataVm or InformationSupportRequestVm and call
 * MoveToNext only when it passes. The final command copies that shared state into an
 * InformationSupportRequest and sends it as an insert or an update depending on IsEdit. When the
 * response is accepted, it stores the request number and message, then advances.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using RenbeBex.ViewModels;
using RenbeBex.ViewModels.Account;
using RenbeBex.ViewModels.ResearchSupport;
using RenbeBex.Views.Service;
using System.Windows.Input;
using AiForms.Dialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.ResearchSupportService.Contracts;
using RenbeBex.Services.ResearchSupportService.Client;
using Newtonsoft.Json;
using LookUp = RenbeBex.Services.ResearchSupportService.Contracts.LookUp;

namespace RenbeBex.Views.ResearchSupport.InformationRequest
{
    /// <summary>
    /// طلب دعم بيانات معلومات
    /// </summary>
    public class ResearchSupportInformationRequest : WizardContainerView
    {
        /// <summary>
        /// All setup is left to the base constructor, which receives the view model.
        /// </summary>
        public ResearchSupportInformationRequest(ResearchSupportInformationRequestVm vm) : base(vm) { }
    }

    public class ResearchSupportInformationRequestVm : ViewModels.ResearchSupport.ResearchSupportBaseRequestVm
    {
        #region Properties

        /// <summary>
        /// Set only after an accepted send: for a new request it takes the response's MoreDetails,
        /// and when editing it takes the existing Id.
        /// </summary>
        public string ConsultationNumber { get; set; }
        /// <summary>
        /// Chosen by IsEdit at the same moment as ConsultationNumber, before the wizard advances.
        /// </summary>
        public string SuccessMessage { get; set; }
        #endregion
        
        /// <summary>
        /// Expression-bodied, so the text is translated again on every read.
        /// </summary>
        public override string Title => "Information Support Request".Translate();

        /// <summary>
        /// Lists two indicator titles, while WizardItems holds four screens.
        /// </summary>
        public override string[] StepIndicatorTitles => new[]
        {
            "User Information".Translate(),
            "Search data".Translate()
        };

        /// <summary>
        /// Screens in display order, ending with the success screen that the send command advances
        /// to.
        /// </summary>
        public override WizardViewNavigationStatus[] WizardItems => new[]
        {
            new WizardViewNavigationStatus(typeof(_SharedReadOnlyPart), true),
            new WizardViewNavigationStatus(typeof(_SharedDataStep), false),
            new WizardViewNavigationStatus(typeof(_ResearchDataPart),true),
            new WizardViewNavigationStatus(typeof(SuccessSendRequest), false)

        };

        /// <summary>
        /// Expression-bodied, so each read builds a new AsyncCommand; the wizard advances only when
        /// the first personal-data check returns true.
        /// </summary>
        public ICommand ValidatePersonalData1AndGoNextCommand => new AsyncCommand(async () =>
        {
            if (await UserDataVm.ValidatePersonalData1())
                MoveToNext.Execute(null);
                    
        });

        public ICommand ValidatePersonalData2AndGoNextCommand => new AsyncCommand(async () =>
        {
            // The second check is given this request's ServiceType, unlike the first.
            if (await UserDataVm.ValidatePersonalData2(ServiceType.ResearchSupportInformationRequest))
                MoveToNext.Execute(null);
        });

        public IAsyncCommand ValidateInformationSupportDataAndSendCommand => new AsyncCommand(async () =>
        {
            // A failed research-data check returns before any service call is made.
            if (!await InformationSupportRequestVm.ValidateInformationSupportData())
                return;

            await ServiceCaller.CallServiceFunction(async () =>
            {
                
                // The entity combines user fields from UserDataVm with research fields from
                // InformationSupportRequestVm; EducationalLevel takes the qualification's Name and
                // WorkExperience is always sent empty.
                var entity = new InformationSupportRequest
                {
                    Id = Id,
                    Address = UserDataVm.Address,
                    Employer = UserDataVm.Employer,
                    Specialization = UserDataVm.Specialization,
                    SpecializedInformationRequired = InformationSupportRequestVm.SpecializedInformationRequired,
                    RequiredInformationType =  new LookUp()
                    {
                        Id = InformationSupportRequestVm.RequiredInformationType.Id,
                        Value = InformationSupportRequestVm.RequiredInformationType.Name
                    },
                    InstituteApprovalFileUrl = InformationSupportRequestVm.InstituteApprovalFileUrl,
                    ResearchPlanUrl = InformationSupportRequestVm.ResearchPlanUrl,
                    EducationalLevel = UserDataVm.Qualification.Name,
                    ResearchTitle = InformationSupportRequestVm.ResearchTitle,
                    WorkExperience = string.Empty,
                    SurveyFileUrl = InformationSupportRequestVm.SurveyFileUrl,
                    RelatedInstitute = InformationSupportRequestVm.RelatedInstitute,
                    ResearchDescription = InformationSupportRequestVm.ResearchDescription,
                    ResearchMethodology = InformationSupportRequestVm.ResearchMethodology,
                    RequestedBy =  new Services.ResearchSupportService.Contracts.SystemUsers()
                    {
                        NationalId = UserDataVm.IdentificationNumber,
                        Email = UserDataVm.Email,
                        Fullname = UserDataVm.FullName,
                        BirthDate = UserDataVm.DateOfBirth,
                        Mobile = UserDataVm.MobileNumber,
                        Nationality = UserDataVm.Nationality,
                        UserId = UserDataVm.UserId
                    },
                    ModifiedBy = !IsEdit ? null : new Services.ResearchSupportService.Contracts.SystemUsers()
                    {
                        Email = UserDataVm.Email,
                        Fullname = UserDataVm.FullName,
                        BirthDate = UserDataVm.DateOfBirth,
                        Mobile = UserDataVm.MobileNumber,
                        Nationality = UserDataVm.Nationality,
                        UserId = UserDataVm.UserId
                    },
                    CvUrl = UserDataVm.CVFileUrl,
                    CreatedOn = DateTime.Now,
                    RequestType = new LookUp()
                    {
                        Id = 2,
                        Value = "Data support request".Translate()
                    },
                    Status = new LookUp()
                    {
                        Id = 1,
                        Value = "Received".Translate()
                    }
                };

                // Writes the whole serialized entity to the console before sending it.
                Console.WriteLine(JsonConvert.SerializeObject(entity));
                
                var client = new RequestsClient();
                // The same entity goes to either endpoint; for an insert its ModifiedBy is null,
                // and for an update it carries the current user without NationalId.
                var response = !IsEdit
                    ? await client.InsertInformationSupportRequestAsync(entity)
                    : await client.UpdateInformationSupportRequestAsync(entity);

                // The wizard advances only when CheckApiResponse returns true for this response
                // against the pipe-separated code list; otherwise it stays on the current screen.
                if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02"))
                {
                    // For example, an update of request 15 shows "15", while a new request shows
                    // whatever MoreDetails the server returned.
                    ConsultationNumber = IsEdit? entity.Id.ToString() : response.MoreDetails;
                    SuccessMessage = IsEdit ? "The data support request was successfully modified".Translate() : "Data support request received".Translate();
                    // Both properties are filled before moving on, so they already hold values
                    // when the next screen appears.
                    MoveToNext.Execute(null);
                }

                return 0;
            });
        });

        /// <summary>
        /// Ending the wizard only shows the shared end-of-wizard message.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }

    }
}
