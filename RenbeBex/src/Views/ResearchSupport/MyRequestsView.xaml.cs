/*
 * Holds a bindable collection of research support request items for this page and exposes two
 * commands that act on one item at a time. The collection is created in the constructor and raises
 * a property change when it is replaced. LoadConsultationsWithLoader is started from the
 * constructor and awaited again after a successful cancellation. DisplayCommand fetches the full
 * request by the item's Id and checks the API response. It then maps the result into the view
 * model for its request type, records that type in SharedStatuses.CurrentServiceType and pushes a
 * RequestDetailsPage. CancelRequestCommand asks for confirmation, sends a cancel call and reloads
 * on an accepted response.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.ResearchSupportService.Client;
using RenbeBex.Services.ResearchSupportService.Contracts;
using RenbeBex.ViewModels.ResearchSupport;
using RenbeBex.Views.ResearchSupport.ConsultationRequest;
using RenbeBex.Views.ResearchSupport.DetailsPage;
using RenbeBex.Views.ResearchSupport.FinancialRequest;
using RenbeBex.Views.ResearchSupport.InformationRequest;
using RenbeBex.Views.Service;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;
using UserDataVm = RenbeBex.ViewModels.ResearchSupport.UserDataVm;

namespace RenbeBex.Views.ResearchSupport
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyRequestsView
    {
        /// <summary>
        /// Backing field for ResearchSupportBaseRequestList. Assign through the property rather
        /// than here, or bound views are not told the collection changed.
        /// </summary>
        private ObservableCollection<ResearchSupportRequestVm> researchSupportBaseRequestList;

        /// <summary>
        /// The order of the four calls matters: the collection must exist before the XAML is
        /// loaded, InitializeView runs once the XAML elements exist, and loading starts last.
        /// </summary>
        public MyRequestsView()
        {
            // Assigned through the property before InitializeComponent, so the collection is never
            // null when the page's XAML is loaded and its bindings resolve.
            ResearchSupportBaseRequestList = new ObservableCollection<ResearchSupportRequestVm>();
            // Loads the page's XAML. Anything that touches named elements must come after this
            // call.
            InitializeComponent();
            // Runs after InitializeComponent, so the elements declared in XAML already exist when
            // it executes.
            InitializeView();
            // A constructor cannot await, so the returned task is started here and completes after
            // the constructor has returned. The same method is awaited after a successful cancel,
            // where the command waits for it.
            LoadConsultationsWithLoader();
        }

        /// <summary>
        /// Bindable list of request items. Replacing the whole collection raises a property change
        /// through this setter. Adding or removing items inside it is reported by
        /// ObservableCollection's own collection-changed events instead.
        /// </summary>
        public ObservableCollection<ResearchSupportRequestVm> ResearchSupportBaseRequestList
        {
            // Returns the field as is. The constructor has already set it, so readers see an empty
            // collection rather than null before loading finishes.
            get => researchSupportBaseRequestList;
            set
            {
                // ObservableCollection does not overload ==, so this is a reference comparison.
                // Assigning the same instance again is a no-op and raises nothing, while a
                // different instance with identical items still notifies.
                if (value == researchSupportBaseRequestList)
                    return;

                // The field is updated before the notification, so listeners reacting to the
                // change read the new collection.
                researchSupportBaseRequestList = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Expression-bodied property, so every read builds a new AsyncCommand instance. The
        /// parameter is the list item passed to the command. Only its Id is used; every other value
        /// shown comes from the server response.
        /// </summary>
        public IAsyncCommand<ResearchSupportRequestVm> DisplayCommand =>
            new AsyncCommand<ResearchSupportRequestVm>(async parameter =>
            {
                // Wrapped in CallServiceFunction with an int result type. The lambda returns 0 on
                // every path, so the returned value carries no information here.
                await ServiceCaller.CallServiceFunction<int>(async () =>
                {
                    // A new client is created for each execution; the page keeps no client between
                    // calls.
                    RequestsClient client = new RequestsClient();
                    // Fetches the full request record by the item's Id. The mappings below read
                    // only this response, never the list item.
                    var response = await client.GetRequestAsync(parameter.Id);

                    // Mapping and navigation happen only when CheckApiResponse, given this
                    // response and this pipe-separated code list, returns true. Otherwise the
                    // lambda goes straight to return 0 and no page opens.
                    if (await SharedCommands.CheckApiResponse(response, "RES00|RES-1"))
                    {
                        // The one response object that all three branches read from.
                        var request = response.ResultObject;

                        var service = new ServiceSimpleInfo();

                        var servicePage = new ServicePage();

                        // Dispatches on the request type id, compared against Enums.RequestType
                        // values cast to short. An id matching none of the three cases leaves the
                        // switch without setting CurrentServiceType or navigating, and the command
                        // still returns 0.
                        switch (request.RequestType.Id)
                        {
                            // Financial support branch. Its view model has the same shape as the
                            // other two branches; the differences are noted at the information and
                            // consultation branches.
                            case (short)Enums.RequestType.FinancialSupport:
                                // Set before the page is built and pushed, so anything reading
                                // SharedStatuses.CurrentServiceType during that navigation sees
                                // the financial type rather than the one from an earlier request.
                                SharedStatuses.CurrentServiceType = ServiceType.ResearchSupportFinancialRequest;

                                // Every branch fills all four sections (user data, consultation,
                                // information and financial) from the same response, not only its
                                // own type's section, and sets ForView to true. UserDataVm is the
                                // ResearchSupport view model type chosen by the using alias.
                                // IsMultiOwner maps null or false to false and true to true.
                                // ResearchTeam that is null or has Count 0 becomes an empty
                                // collection. A team of two becomes two ResearcherVm objects, each
                                // with its Gender string copied into both Value and Name.
                                var requestDetailsPage = new RequestDetailsPage(new ResearchSupportFinancialRequestVm
                                {
                                    Id = request.Id,
                                    ForView = true,
                                    RequestType = new LookupValue
                                    {
                                        Id = request.RequestType.Id.Value,
                                        Name = request.RequestType.Value
                                    },
                                    Status = new LookupValue
                                    {
                                        Id = request.Status.Id.Value,
                                        Name = request.Status.Value
                                    },
                                    UserDataVm = new UserDataVm
                                    {
                                        UserId = request.RequestedBy.UserId,
                                        FullName = request.RequestedBy.Fullname,
                                        Email = request.RequestedBy.Email,
                                        IdentificationNumber = request.RequestedBy.NationalId,
                                        Address = request.Address,
                                        Qualification = new LookupValue
                                        {
                                            Name = request.EducationalLevel,
                                            Value = request.EducationalLevel
                                        },
                                        Specialization = request.Specialization,
                                        Employer = request.Employer,
                                        MobileNumber = request.RequestedBy.Mobile,
                                        Nationality = request.RequestedBy.Nationality == null
                                          ? new LookupValue()
                                          : new LookupValue 
                                          { 
                                            Id = request.RequestedBy.Nationality.Id, 
                                            Name = request.RequestedBy.Nationality.Name
                                          },
                                        DateOfBirth = request.RequestedBy.BirthDate,
                                        CVFileUrl = request.CvUrl,
                                        WorkExperience = request.WorkExperience
                                    },
                                    ConsultationRequestVm = new ConsultationRequestVm
                                    {
                                        SearchTitle = request.ResearchTitle,
                                        RequiredConsultation = request.RequestedConsultation,
                                    },
                                    InformationSupportRequestVm = new InformationSupportRequestVm
                                    {
                                        RequiredInformationType = request.RequiredInformationType == null
                                          ? new LookupValue()
                                          : new LookupValue
                                          {
                                              Id = request.RequiredInformationType.Id.Value,
                                              Name = request.RequiredInformationType.Value,
                                              Value = request.RequiredInformationType.Value
                                          },
                                        InstituteApprovalFileUrl = request.InstituteApprovalFileUrl,
                                        ResearchPlanUrl = request.ResearchPlanUrl,
                                        ResearchTitle = request.ResearchTitle,
                                        RelatedInstitute = request.RelatedInstitute,
                                        ResearchDescription = request.ResearchDescription,
                                        ResearchMethodology = request.ResearchMethodology,
                                    },
                                    FinancialSupportRequestVm = new FinancialSupportRequestVm
                                    {
                                        Domain = request.Domian == null
                                          ? new LookupValue()
                                          : new LookupValue
                                          {
                                              Id = request.Domian.Id,
                                              Name = request.Domian.Name
                                          },
                                        Subject = request.Subject == null
                                          ? new LookupValue()
                                          : new LookupValue
                                          {
                                              Id = request.Subject.ID,
                                              Name = request.Subject.Subject
                                          },
                                        ResearchTitle = request.ResearchTitle,
                                        ResearchPlanUrl = request.ResearchPlanUrl,
                                        ReserachBudgetUrl = request.ReserachBudgetUrl,
                                        IsMultiOwner = request.IsMultiOwner == true ? request.IsMultiOwner.Value : false,
                                        Researcherses = request.ResearchTeam == null || request.ResearchTeam.Count <= 0
                                          ? new ObservableCollection<ResearcherVm>()
                                          : new ObservableCollection<ResearcherVm>(request.ResearchTeam.Select(c => new ResearcherVm
                                          {
                                              Id = c.Id,
                                              Fullname = c.Fullname,
                                              CVUrl = c.CVUrl,
                                              Gender = new LookupValue
                                              {
                                                  Value = c.Gender,
                                                  Name = c.Gender
                                              },
                                              Institute = c.Institute
                                          }).ToList())
                                    }
                                });
                                // Pushed through the shared navigation service only after the
                                // whole view model and page are built, so a half-mapped page is
                                // never shown.
                                await SharedStatuses.NavigationService.PushAsync(requestDetailsPage);
                                // Leaves the switch so the lambda reaches return 0.
                                break;

                            // Information support branch. Unlike the financial branch, it also
                            // copies SpecializedInformationRequired into the information section.
                            case (short)Enums.RequestType.InformationSupport:
                                // Set before building and pushing the page, for the same reason as
                                // in the financial branch.
                                SharedStatuses.CurrentServiceType = ServiceType.ResearchSupportInformationRequest;

                                // Mapping rules shared with the financial branch: Nationality,
                                // RequiredInformationType, Domain and Subject each become an empty
                                // LookupValue when their source is null. Subject takes its Id from
                                // ID and its Name from the Subject property. Qualification takes
                                // EducationalLevel as both Name and Value.
                                // RequiredInformationType's Id is read through .Value inside the
                                // non-null arm.
                                var resultDetailsPage = new RequestDetailsPage(new ResearchSupportInformationRequestVm
                                {
                                    Id = request.Id,
                                    ForView = true,
                                    RequestType = new LookupValue
                                    {
                                        Id = request.RequestType.Id.Value,
                                        Name = request.RequestType.Value
                                    },
                                    Status = new LookupValue
                                    {
                                        Id = request.Status.Id.Value,
                                        Name = request.Status.Value
                                    },
                                    UserDataVm = new UserDataVm
                                    {
                                        UserId = request.RequestedBy.UserId,
                                        FullName = request.RequestedBy.Fullname,
                                        Email = request.RequestedBy.Email,
                                        IdentificationNumber = request.RequestedBy.NationalId,
                                        Address = request.Address,
                                        Qualification = new LookupValue
                                        {
                                            Name = request.EducationalLevel,
                                            Value = request.EducationalLevel
                                        },
                                        Specialization = request.Specialization,
                                        Employer = request.Employer,
                                        MobileNumber = request.RequestedBy.Mobile,
                                        Nationality = request.RequestedBy.Nationality == null
                                          ? new LookupValue()
                                          : new LookupValue
                                          {
                                              Id = request.RequestedBy.Nationality.Id,
                                              Name = request.RequestedBy.Nationality.Name
                                          },
                                        DateOfBirth = request.RequestedBy.BirthDate,
                                        CVFileUrl = request.CvUrl,
                                        WorkExperience = request.WorkExperience
                                    },
                                    ConsultationRequestVm = new ConsultationRequestVm
                                    {
                                        SearchTitle = request.ResearchTitle,
                                        RequiredConsultation = request.RequestedConsultation,
                                    },
                                    InformationSupportRequestVm = new InformationSupportRequestVm
                                    {
                                        SpecializedInformationRequired = request.SpecializedInformationRequired,
                                        RequiredInformationType = request.RequiredInformationType == null
                                            ? new LookupValue()
                                            : new LookupValue
                                            {
                                                Id = request.RequiredInformationType.Id.Value,
                                                Name = request.RequiredInformationType?.Value,
                                                Value = request.RequiredInformationType?.Value
                                            },
                                        InstituteApprovalFileUrl = request.InstituteApprovalFileUrl,
                                        ResearchPlanUrl = request.ResearchPlanUrl,
                                        ResearchTitle = request.ResearchTitle,
                                        RelatedInstitute = request.RelatedInstitute,
                                        ResearchDescription = request.ResearchDescription,
                                        ResearchMethodology = request.ResearchMethodology,
                                    },
                                    FinancialSupportRequestVm = new FinancialSupportRequestVm
                                    {
                                        Domain = request.Domian == null
                                          ? new LookupValue()
                                          : new LookupValue
                                          {
                                              Id = request.Domian.Id,
                                              Name = request.Domian.Name
                                          },
                                        Subject = request.Subject == null
                                          ? new LookupValue()
                                          : new LookupValue
                                          {
                                              Id = request.Subject.ID,
                                              Name = request.Subject.Subject
                                          },
                                        ResearchTitle = request.ResearchTitle,
                                        ResearchPlanUrl = request.ResearchPlanUrl,
                                        ReserachBudgetUrl = request.ReserachBudgetUrl,
                                        IsMultiOwner = request.IsMultiOwner == true ? request.IsMultiOwner.Value : false,
                                        Researcherses = request.ResearchTeam == null || request.ResearchTeam.Count <= 0
                                            ? new ObservableCollection<ResearcherVm>()
                                            : new ObservableCollection<ResearcherVm>(request.ResearchTeam.Select(c => new ResearcherVm
                                            {
                                                Id = c.Id,
                                                Fullname = c.Fullname,
                                                Gender = new LookupValue
                                                {
                                                    Value = c.Gender,
                                                    Name = c.Gender
                                                },
                                                Institute = c.Institute,
                                                CVUrl = c.CVUrl
                                            }).ToList())
                                    }
                                });
                                // Navigation happens only after the full view model has been
                                // built.
                                await SharedStatuses.NavigationService.PushAsync(resultDetailsPage);
                                // Leaves the switch; nothing else runs for this type.
                                break;

                            // Consultation branch. It differs from the other two in three ways. A
                            // null Status yields an empty LookupValue instead of being
                            // dereferenced. Nationality is assigned from RequestedBy.Nationality
                            // as it stands rather than rebuilt into a new LookupValue.
                            // RequiredInformationType's Id falls back to 0 through ?? when it has
                            // no value, so an Id of null maps to 0.
                            case (short)Enums.RequestType.ConsultationSupport:
                                // Set before the push so readers of
                                // SharedStatuses.CurrentServiceType see the consultation type on
                                // the new page.
                                SharedStatuses.CurrentServiceType = ServiceType.ResearchSupportConsultationRequest;

                                // Built like the other two branches; the consultation section
                                // takes SearchTitle from ResearchTitle and RequiredConsultation
                                // from RequestedConsultation.
                                var consultationsDetailsPage = new RequestDetailsPage(new ResearchSupportConsultationRequestVm
                                {
                                    Id = request.Id,
                                    ForView = true,
                                    RequestType = new LookupValue
                                    {
                                        Id = request.RequestType.Id.Value,
                                        Name = request.RequestType.Value
                                    },

                                    Status = request.Status == null
                                        ? new LookupValue()
                                        : new LookupValue
                                        {
                                            Id = request.Status.Id.Value,
                                            Name = request.Status.Value
                                        },
                                    UserDataVm = new UserDataVm
                                    {
                                        UserId = request.RequestedBy.UserId,
                                        FullName = request.RequestedBy.Fullname,
                                        Email = request.RequestedBy.Email,
                                        IdentificationNumber = request.RequestedBy.NationalId,
                                        Address = request.Address,
                                        Qualification = new LookupValue
                                        {
                                            Name = request.EducationalLevel,
                                            Value = request.EducationalLevel
                                        },
                                        Specialization = request.Specialization,
                                        Employer = request.Employer,
                                        MobileNumber = request.RequestedBy.Mobile,
                                        Nationality = request.RequestedBy.Nationality,
                                        DateOfBirth = request.RequestedBy.BirthDate,
                                        CVFileUrl = request.CvUrl,
                                        WorkExperience = request.WorkExperience
                                    },
                                    ConsultationRequestVm = new ConsultationRequestVm
                                    {
                                        SearchTitle = request.ResearchTitle,
                                        RequiredConsultation = request.RequestedConsultation,
                                    },
                                    InformationSupportRequestVm = new InformationSupportRequestVm
                                    {
                                        RequiredInformationType = request.RequiredInformationType == null
                                            ? new LookupValue()
                                            : new LookupValue
                                            {
                                                Id = request.RequiredInformationType?.Id ?? 0,
                                                Name = request.RequiredInformationType?.Value,
                                                Value = request.RequiredInformationType?.Value
                                            },
                                        InstituteApprovalFileUrl = request.InstituteApprovalFileUrl,
                                        ResearchPlanUrl = request.ResearchPlanUrl,
                                        ResearchTitle = request.ResearchTitle,
                                        RelatedInstitute = request.RelatedInstitute,
                                        ResearchDescription = request.ResearchDescription,
                                        ResearchMethodology = request.ResearchMethodology,
                                    },
                                    FinancialSupportRequestVm = new FinancialSupportRequestVm
                                    {
                                        Domain = request.Domian == null
                                            ? new LookupValue()
                                            : new LookupValue
                                            {
                                                Id = request.Domian.Id,
                                                Name = request.Domian.Name
                                            },
                                        Subject = request.Subject == null
                                            ? new LookupValue()
                                            : new LookupValue
                                            {
                                                Id = request.Subject.ID,
                                                Name = request.Subject.Subject
                                            },
                                        ResearchTitle = request.ResearchTitle,
                                        ResearchPlanUrl = request.ResearchPlanUrl,
                                        ReserachBudgetUrl = request.ReserachBudgetUrl,
                                        IsMultiOwner = request.IsMultiOwner == true ? request.IsMultiOwner.Value : false,
                                        Researcherses = request.ResearchTeam == null || request.ResearchTeam.Count <= 0
                                            ? new ObservableCollection<ResearcherVm>()
                                            : new ObservableCollection<ResearcherVm>(request.ResearchTeam.Select(c => new ResearcherVm
                                            {
                                                Id = c.Id,
                                                Fullname = c.Fullname,
                                                Gender = new LookupValue
                                                {
                                                    Value = c.Gender,
                                                    Name = c.Gender
                                                },
                                                Institute = c.Institute,
                                                CVUrl = c.CVUrl
                                            }).ToList())
                                    }
                                });
                                // Pushed only once the view model is complete, as in the other
                                // branches.
                                await SharedStatuses.NavigationService.PushAsync(consultationsDetailsPage);
                                // Ends the last case; an unmatched type id also arrives after the
                                // switch with nothing pushed.
                                break;
                        }
                    }
                    // Reached whether or not the response check passed or a case matched.
                    return 0;
                });
            });

        /// <summary>
        /// Also rebuilt on every read. The parameter's Id identifies which request to cancel.
        /// </summary>
        public IAsyncCommand<ResearchSupportRequestVm> CancelRequestCommand =>
            new AsyncCommand<ResearchSupportRequestVm>(async parameter =>
            {
                // Confirmation with translated message, title, accept and decline texts. The
                // service is called only when the user picks the accept text; declining ends the
                // command with no call and no reload.
                if (await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to cancel the order?"), TranslateExtension.Translate("Cancelling order"), TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No")))
                    await ServiceCaller.CallServiceFunction<int>(async () =>
                    {
                        // A new client for this call only, as in DisplayCommand.
                        RequestsClient client = new RequestsClient();
                        // Sends the request Id together with the ID held in
                        // SharedStatuses.Taarrof.TaarrofUser, so both values must be set before
                        // this command runs.
                        var response = await client.CancelRequestAsync(parameter.Id, SharedStatuses.Taarrof.TaarrofUser.ID);

                        // Checked against a different, longer code list than the display call
                        // uses. The list is reloaded only when this check returns true.
                        if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02"))
                        {
                            // Awaited here, unlike in the constructor, so the command completes
                            // only after the reload has finished.
                            await LoadConsultationsWithLoader();
                        }
                        // Returned whether or not the cancel response passed the check; the int
                        // result carries no information.
                        return 0;
                    });
            });
    }
}
