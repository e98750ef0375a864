/*
 * Runs the financial support request as a wizard. The view only hands its view model to
 * WizardContainerView, and the view model lists the step pages, supplies commands that validate
 * each step before calling MoveToNext, and sends the request. The research data step either
 * advances to the researchers step when the request has several owners, or builds a
 * FinancialSupportRequest from UserDataVm and FinancialSupportRequestVm and inserts or updates it
 * through RequestsClient. Researchers come from AddResearcherPage: when that page disappears, its
 * view model is checked again and appended to the researcher list with the next free Id.
 */
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.ResearchSupportService.Client;
using RenbeBex.Services.ResearchSupportService.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels;
using RenbeBex.ViewModels.ResearchSupport;
using RenbeBex.Views.Service;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static Acr.UserDialogs.UserDialogs;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Views.ResearchSupport.FinancialRequest
{

    public class ResearchSupportFinancialRequest : WizardContainerView
    {
        public ResearchSupportFinancialRequest(ResearchSupportFinancialRequestVm vm) : base(vm)
        {
        }
    }

    public class ResearchSupportFinancialRequestVm : ResearchSupportBaseRequestVm
    {
        /// <summary>
        /// Zero-based index of _ResearchersData in WizardItems (read-only part 0, shared data 1,
        /// research data 2, researchers 3, success page 4). It tells the research data command
        /// whether the researchers step is still ahead.
        /// </summary>
        public const int ResearchPage = 3;

        public string ConsultationNumber { get; set; }
        public string SuccessMessage { get; set; }

        #region Overrides

        public override string Title { get { return Translate("Financial Support Request"); } }

        /// <summary>
        /// Two titles by default; IsMultiOwnerChanged swaps in a three-title set when the request
        /// has several owners.
        /// </summary>
        public override string[] StepIndicatorTitles
        {
            get
            {
                return new string[] {
                    Translate("User Information"),
                    Translate("Search data"),
                };
            }
        }

        public override WizardViewNavigationStatus[] WizardItems
        {
            get
            {
                return new[] {
                    //personal data 
                    new WizardViewNavigationStatus(typeof(_SharedReadOnlyPart), true),
                    new WizardViewNavigationStatus(typeof(_SharedDataStep), false),

                    new WizardViewNavigationStatus(typeof(_FinancialRequestResearchData), true){ },
                    new WizardViewNavigationStatus(typeof(_ResearchersData), true),
                    new WizardViewNavigationStatus(typeof(SuccessSendRequest), false)
                };
            }
        }
        #endregion

        /// <summary>
        /// Each read creates a new command, which runs the first personal data check and moves one
        /// step forward only if that check passes.
        /// </summary>
        public ICommand ValidatePersonalData1AndGoNextCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    bool isValidated = await UserDataVm.ValidatePersonalData1();
                    if (isValidated)
                        MoveToNext.Execute(null);
                });
            }
        }

        public ICommand ValidatePersonalData2AndGoNextCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    // Same pattern as above, but the second check is told which service type is
                    // being requested.
                    bool isValidated = await UserDataVm.ValidatePersonalData2(ServiceType.ResearchSupportFinancialRequest);
                    if (isValidated)
                        MoveToNext.Execute(null);
                });
            }
        }

        public IAsyncCommand ValidateFinReqResearchDataAndGoNextCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    bool isValidated = await FinancialSupportRequestVm.ValidateFinancialRequestData();
                    if (!isValidated)
                        return;

                    // Traced cases: a single owner submits from the research data step; several
                    // owners at CurrentIndex 2 move on to the researchers step; several owners at
                    // CurrentIndex 3 submit.
                    if (FinancialSupportRequestVm.IsMultiOwner && CurrentIndex != ResearchPage)
                    {
                        MoveToNext.Execute(null);
                    }
                    else
                    {
                        //submit request 
                        await ServiceCaller.CallServiceFunction(async () =>
                        {
                            FinancialSupportRequest entity = FillFinancialSupportRequest();

                            RequestsClient client = new RequestsClient();

                            // IsEdit decides whether the same entity is inserted as a new request
                            // or sent as an update of request Id.
                            ApiResultG<FinancialSupportRequest> response =
                                !IsEdit ? await client.InsertFinanceSupportRequestAsync(entity)
                                        : await client.UpdateFinanceRequestAsync(entity);

                            // The request counts as accepted only when the shared check against
                            // this code list returns true; otherwise the wizard index is not
                            // changed here.
                            bool allValid = await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02");
                            if (allValid)
                            {
                                // An edited request already has an Id, which is shown as its
                                // number; a new request takes the number the service returns in
                                // MoreDetails.
                                ConsultationNumber = IsEdit ? entity.Id.ToString() : response.MoreDetails;
                                SuccessMessage = IsEdit ? Translate("The material support request was successfully modified") : Translate("A material support request has been received");
                                // Setting the index to the researchers step first makes the next
                                // MoveToNext start from there, even for single-owner requests
                                // submitted from step 2, and SuccessSendRequest follows that step
                                // in WizardItems.
                                CurrentIndex = ResearchPage;
                                MoveToNext.Execute(null);
                            }
                            return 0;
                        });
                    }
                });
            }
        }

        #region researcher page commands 

        public ICommand AddResearcherCommand
        {
            get
            {
                return new AsyncCommand(async () =>
                {
                    try
                    {
                        // Each added researcher gets its own view model, which joins the list only
                        // in AddResearcherPage_Disappearing.
                        ResearcherVm viewModel = new ResearcherVm();
                        AddResearcherPage page = new AddResearcherPage(viewModel);
                        page.BindingContext = viewModel;
                        // The handler runs whenever the page disappears, whether it was closed by
                        // its own button or left by going back, and it is the only place the
                        // researcher is stored.
                        page.Disappearing += AddResearcherPage_Disappearing;

                        NavigationService.PushAsync(page);
                    }
                    catch (Exception e)
                    {
                        // Exceptions thrown while the page is being set up are shown as an alert
                        // with their message.
                        await ExtensionMethods.NewAlertAsync(Instance, e.Message, "", Translate("Done"));
                    }
                });
            }
        }

        #endregion

        /// <summary>
        /// When IsMultiOwner changes, the step indicator gains a third researchers title or returns
        /// to the default two, through ChangeSteps.
        /// </summary>
        private void IsMultiOwnerChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FinancialSupportRequestVm.IsMultiOwner))
            {
                string[] stepIndicatorTitles =
                    FinancialSupportRequestVm.IsMultiOwner ?
                    new string[] {  Translate("User Information"),
                                    Translate("Search data"),
                                    Translate("Researchers' data") } :
                    new string[] {  Translate("User Information"),
                                    Translate("Search data") };

                ChangeSteps(stepIndicatorTitles);
            }
        }

        /// <summary>
        /// Maps the two view models onto the service contract. Domain, Subject and Qualification
        /// must be set, because their members are read without null checks. ResearchTeam is filled
        /// only for multi-owner requests with at least one researcher and is otherwise an empty
        /// list rather than null. A researcher without a gender sends a null Gender. ModifiedBy is
        /// null for new requests, and CreatedOn uses the device's local time.
        /// </summary>
        private FinancialSupportRequest FillFinancialSupportRequest()
        {
            FinancialSupportRequest request = new FinancialSupportRequest
            {
                Id = Id,
                Domian = new Domains()
                {
                    Id = FinancialSupportRequestVm.Domain.Id,
                    Name = FinancialSupportRequestVm.Domain.Name
                },
                Subject = new Subjects()
                {
                    ID = FinancialSupportRequestVm.Subject.Id,
                    Subject = FinancialSupportRequestVm.Subject.Name
                },
                Address = UserDataVm.Address,
                Employer = UserDataVm.Employer,
                Specialization = UserDataVm.Specialization,
                WorkExperience = UserDataVm.WorkExperience,
                EducationalLevel = UserDataVm.Qualification.Name,
                ResearchTitle = FinancialSupportRequestVm.ResearchTitle,


                ResearchPlanUrl = FinancialSupportRequestVm.ResearchPlanUrl,
                ReserachBudgetUrl = FinancialSupportRequestVm.ReserachBudgetUrl,
                IsMultiOwner = FinancialSupportRequestVm.IsMultiOwner,
                ResearchTeam = FinancialSupportRequestVm.IsMultiOwner &&  FinancialSupportRequestVm.Researcherses != null 
                               && FinancialSupportRequestVm.Researcherses.Count > 0
                               ? FinancialSupportRequestVm.Researcherses.Select(
                                     c => new Services.ResearchSupportService.Contracts.Researchers()
                                     {
                                         Id = c.Id, Fullname = c.Fullname, Gender = c.Gender?.Name, Institute = c.Institute, CVUrl = c.CVUrl
                                     }).ToList() : new List<Services.ResearchSupportService.Contracts.Researchers>(),
                RequestedBy = new Services.ResearchSupportService.Contracts.SystemUsers()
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
                RequestType = new LookUp { Id = 1, Value = Translate("Request for material support") },
                Status = new LookUp { Id = 1, Value = Translate("Received") },
            };
            return request;
        }


        private async void AddResearcherPage_Disappearing(object sender, EventArgs e)
        {
            ResearcherVm viewModel = (((Page)sender).BindingContext as ResearcherVm);
            bool isValid = viewModel != null;
            // This handler also runs when the page is left without its button, so the data is
            // checked again here, passing false where the button passes true.
            if (isValid)
                isValid = await viewModel.ValidateResearcherData(viewModel, false);

            if (isValid)
            {
                // Ids are local and sequential: with researchers 1, 2 and 5 the new one gets 6,
                // and an empty list starts at 1. Researcherses must not be null here.
                viewModel.Id = FinancialSupportRequestVm.Researcherses.Any() ? FinancialSupportRequestVm.Researcherses.Max(c => c.Id) + 1 : 1;
                FinancialSupportRequestVm.Researcherses.Add(viewModel);
            }
        }

        /// <summary>
        /// Overrides the end-of-wizard step to show the shared closing message.
        /// </summary>
        protected override async Task EndOfWizard()
        {
            await SharedCommands.DisplayEndOfWizardMsg();
        }
    }
}
