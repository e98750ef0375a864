/*
 * Serves as the shared base for the research support request wizards. Subclasses give the title,
 * step titles, wizard items and the action at the end of the wizard, while this class carries the
 * request's id, status and type along with the applicant data and the three request-kind
 * sub-models. The constructor fills the applicant data from the signed-in user in
 * SharedStatuses.Taarrof.TaarrofUser and creates each sub-model, so none of them is null until
 * replaced.
 */
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;

namespace RenbeBex.ViewModels.ResearchSupport
{
    public abstract class ResearchSupportBaseRequestVm : NavigableVm
    {
        #region Init Flag

        int id;
        LookupValue status;
        LookupValue requestType;

        public abstract override string Title { get; }
        public abstract override string[] StepIndicatorTitles { get; }
        public abstract override WizardViewNavigationStatus[] WizardItems { get; }

        /// <summary>
        /// Needs TaarrofUser to be set. DateTime.Parse throws when BirthDate is null or not a date
        /// it can parse under the current culture, so construction fails rather than leaving
        /// DateOfBirth empty.
        /// </summary>
        public ResearchSupportBaseRequestVm()
        {
            UserDataVm = new UserDataVm()
            {
                UserId = SharedStatuses.Taarrof.TaarrofUser.ID,
                FullName = SharedStatuses.Taarrof.TaarrofUser.FullName,
                MobileNumber = SharedStatuses.Taarrof.TaarrofUser.Mobile,
                Email = SharedStatuses.Taarrof.TaarrofUser.Email,
                Nationality = SharedStatuses.Taarrof.TaarrofUser.Nationality,
                IdentificationNumber = SharedStatuses.Taarrof.TaarrofUser.IdNumber,
                DateOfBirth = DateTime.Parse(SharedStatuses.Taarrof.TaarrofUser.BirthDate)
            };
            ConsultationRequestVm = new ConsultationRequestVm();
            FinancialSupportRequestVm = new FinancialSupportRequestVm();
            InformationSupportRequestVm = new InformationSupportRequestVm();
        }

        #endregion
        #region Init Dynamic Properties 

        public int Id
        {
            get => id;
            set => SetProperty(ref id, value);
        }

        public LookupValue Status
        {
            get => status;
            set => SetProperty(ref status, value);
        }

        public LookupValue RequestType
        {
            get => requestType;
            set => SetProperty(ref requestType, value);
        }
        /// <summary>
        /// Plain auto-properties, so changing IsEdit or ForView does not go through SetProperty.
        /// </summary>
        public bool IsEdit { get; set; }
        public bool ForView { get; set; }

        UserDataVm userDataVm;
        public UserDataVm UserDataVm {
            get => userDataVm;
            set => SetProperty(ref userDataVm, value);
        }
        public ConsultationRequestVm ConsultationRequestVm { get; set; }

        FinancialSupportRequestVm financialSupportRequestVm;
        public FinancialSupportRequestVm FinancialSupportRequestVm {
            get => financialSupportRequestVm;
            set => SetProperty(ref financialSupportRequestVm, value);
        }

        InformationSupportRequestVm informationSupportRequestVm;
        public InformationSupportRequestVm InformationSupportRequestVm {
            get => informationSupportRequestVm;
            set => SetProperty(ref informationSupportRequestVm, value);
        }
        #endregion

        #region Validate commands
        /// <summary>
        /// A new command is built on each read. It always validates the second personal data step
        /// as a consultation request, which makes ValidatePersonalData2 skip the CV and work
        /// experience checks. It moves to the next step only when that validation passes.
        /// </summary>
        public ICommand ValidatePersonalData2AndGoNextCommand =>
            new AsyncCommand(async () =>
            {
                if (await UserDataVm.ValidatePersonalData2(ServiceType.ResearchSupportConsultationRequest))
                    MoveToNext.Execute(null);
            });
        #endregion

        protected abstract override Task EndOfWizard();
    }
}
