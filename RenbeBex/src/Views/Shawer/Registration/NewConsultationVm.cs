/*
 * Runs a four-page wizard that creates or edits a consultation request: terms of service, personal
 * data, consultation details, then a success page. The constructor either builds a fresh
 * Consultation for the signed-in user or takes an existing one and opens it at the personal-data
 * page. Lookups load in both cases. Each step command validates its own page, shows every problem
 * in a single alert, and advances with MoveToNext only when nothing failed. The send command picks
 * update or save from IsEdit and records the consultation number and message before moving on.
 */
using System;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.ShawerService;
using RenbeBex.ViewModels;

namespace RenbeBex.Views.Shawer.Registration;

public class NewConsultationVm : NavigableVm
{
	/// <summary>
	/// A null argument means a new request. Any other consultation is treated as an edit of that
	/// instance.
	/// </summary>
	public NewConsultationVm(Consultation consultation = null)
    {
        if (consultation == null)
        {
            IsEdit = false;
            IsEditEnabled = true;
            // The creator's ID and mobile are copied from the current user, so the personal-data
            // page starts with the user's own mobile filled in.
            Consultation = new Consultation()
            {
                CreatedBy = new CounselUser
                {
                    UserId = SharedStatuses.Ibda.IbdaUser.ID,
                    Mobile = SharedStatuses.Ibda.IbdaUser.Mobile
                },
                Subsystem = new SubSystem() { Id = 4 }
            };
        }
        else
        {
            IsEdit = true;
            // Index 1 is the personal-data entry in WizardItems, so an edit skips the
            // terms-of-service page.
            CurrentIndex = 1;
            Consultation = consultation;
            Consultation.SetSelectedValues();
        }
        // Runs after either branch, so lookups are loaded for new and edited consultations alike.
        Consultation.LoadLookups();
    }

    public bool IsEdit { get; set; }
    public Models.PoliciesModel PoliciesModel { get; } = new Models.PoliciesModel();


    public override string Title => "Consultation request".Translate();

    /// <summary>
    /// Three titles against four WizardItems entries; the fourth entry is the success page.
    /// </summary>
    public override string[] StepIndicatorTitles =>
        new[] { "Terms of service".Translate(), "Personal Information".Translate(), "Consultation data".Translate() };

    /// <summary>
    /// A new array is built on every read. Its order fixes the page indices used by CurrentIndex.
    /// </summary>
    public override WizardViewNavigationStatus[] WizardItems => new[] {
        new WizardViewNavigationStatus(typeof(_ServiceConditions), true),
        new WizardViewNavigationStatus(typeof(_AddConsultationPersonalData), true),
        new WizardViewNavigationStatus(typeof(_AddConsultationDetails), true),
        new WizardViewNavigationStatus(typeof(_SuccessSendConsultation), false)
    };

    private Consultation _consultation;
    public Consultation Consultation
    {
        get => _consultation;
        set
        {
            // A reference comparison, so assigning the same instance raises no change
            // notification.
            if (value == _consultation) return;
            _consultation = value;
            OnPropertyChanged(nameof(Consultation));
        }
    }
    public string Name
    {
        get => SharedStatuses.Ibda.IbdaUser.FullName;
    }



    /// <summary>
    /// Validation runs before any service call. A failed check returns without contacting the
    /// server.
    /// </summary>
    public IAsyncCommand ValidateConsultationDataAndSendCommand
    => new AsyncCommand(async () =>
    {
        if (!await ConsultationDataValid()) return;

        await ServiceCaller.CallServiceFunction(async () =>
        {

            ConsultationsClient wsClient = new ConsultationsClient();

            var response = IsEdit ?
                    await wsClient.UpdateConsultationAsync(Consultation) :
                    await wsClient.SaveNewConsultationAsync(Consultation);

                // The wizard moves forward only when the response check passes. On failure the
                // page stays where it is.
                if(await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02",
                                                   null, null, true, true, null, null))
                {
                    // An edit keeps the consultation's existing Id. A new request takes the Id
                    // from the server's result object.
                    this.ConsultationNumber = IsEdit ? Consultation.Id : response.ResultObject.Id;
                    SuccessMessage = IsEdit ? "The counseling request was successfully modified".Translate() :
                                              "Your consultation request has been received".Translate();
                    // The number and message are set before the move, so they already hold their
                    // values when the success page is reached.
                    MoveToNext.Execute(null);
                }
                return 0;

            }, true, null, null, true);


    });

    public int ConsultationNumber { get; set; }
    public string SuccessMessage { get; set; }

    public ICommand ValidatePersonalDataAndGoNextCommand =>
        new AsyncCommand(async () =>
        {
            if (await ValidatePersonalData())
                MoveToNext.Execute(null);
        });

    public IAsyncCommand OpenRelatedConsultationsCommand
    => new AsyncCommand(async () =>
    {

        await Services.SharedStatuses.NavigationService.PushAsync(new RelatedConsultationsView(this.Consultation.RelatedConsultations));
    });


    #region Private Function

    /// <summary>
    /// Every failed rule adds one line, so all errors appear together. For example, a 9-character
    /// title and a 60-character subject with no subcategory produce two lines.
    /// </summary>
    private async Task<bool> ConsultationDataValid()
    {
        var sb = new StringBuilder();

        // IsFilled is checked first and the operator short-circuits, so Length is read only when a
        // title is present.
        if (!Validator.IsFilled(Consultation.Title) || Consultation.Title.Length < 10)
            sb.AppendLine("* Please enter the consultation address, at least 10 characters".Translate());

        if (!Validator.IsFilled(Consultation.Subject) || Consultation.Subject.Length < 50)
            sb.AppendLine("* Please enter the consultation theme at least 50 characters".Translate());
        if (Consultation.SelectedSubCategory == null)
            sb.AppendLine("* Please choose the consultation rating".Translate());
        var errorMsg = sb.ToString();
        if (!string.IsNullOrWhiteSpace(errorMsg))
        {
            await UserDialogs.Instance.NewAlertAsync(errorMsg, "Error".Translate(), "OK".Translate());
            return false;
        }
        return true;
    }

    private async Task<bool> ValidatePersonalData()
    {
        var sb = new StringBuilder();

        // The mobile must be both filled and a valid international number.
        if (!Validator.IsFilled(Consultation.CreatedBy.Mobile) || !Validator.ValidInternationalMobileNumber(Consultation.CreatedBy.Mobile))
            sb.AppendLine("* You must enter a valid mobile number ".Translate());
        if (Consultation.SelectedCategory == null)
            sb.AppendLine("* Please choose the liquid status".Translate());
        // Nationality and age are required only when the consultation is flagged as not personal.
        if (Consultation.IsNotPersonal)
        {
            if (Consultation.Nationality == null)
                sb.AppendLine("* Nationality must be chosen".Translate());
            if (Consultation.SelectedAge == null)
                sb.AppendLine("* Age must be chosen".Translate());

        }
        var errorMsg = sb.ToString();
        if (!string.IsNullOrWhiteSpace(errorMsg))
        {
            await UserDialogs.Instance.NewAlertAsync(errorMsg, "Error".Translate(), "OK".Translate());
            return false;
        }
        return true;
    }

    #endregion

    protected override async Task EndOfWizard()
    {
        await SharedCommands.DisplayEndOfWizardMsg();
    }
}
