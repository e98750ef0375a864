/*
 * Shows the signed-in user's exams in a StackLayout and lets the user add, update or delete them
 * through UserExamsClient, along with an exam result read from YassirClient. LoadExamsWithLoader
 * is the shared refresh path. The constructor starts it, and it runs again after a delete or
 * update succeeds, when the add page disappears, and after the step update button succeeds. Each
 * time, the list is rebuilt from the server instead of being edited in place. ExamsList is
 * replaced as a whole, and its setter raises the property change that bindings depend on.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.Services;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.Helpers.SharedCommands;
using static RenbeBex.MarkupExtension.TranslateExtension;
using static RenbeBex.Services.ServiceCaller;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Services.Yassir;

namespace RenbeBex.Views.CompleteProfile.Exams
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _Exams : StackLayout
    {
        ObservableCollection<AddExamVm> _examsList;
        public ObservableCollection<AddExamVm> ExamsList
        {
            get => _examsList;
            set
            {
                // Assigning the same instance raises nothing, but each reload builds a new
                // collection, so a reload always notifies.
                if (_examsList == value) return;
                _examsList = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// This one client serves both the result lookup during loading and the step update.
        /// </summary>
        YassirClient yassirClient = new YassirClient();
        public _Exams()
        {
            // The list is set before InitializeComponent, so bindings created there find an empty
            // collection rather than null.
            ExamsList = new ObservableCollection<AddExamVm>();
            InitializeComponent();
            // This call is not awaited, so the constructor returns while exams are still loading.
            LoadExamsWithLoader();
        }

        /// <summary>
        /// Because the property is expression-bodied, each read builds a new command object.
        /// </summary>
        public IAsyncCommand<AddExamVm> DeleteCommand => new AsyncCommand<AddExamVm>(async (parameter) =>
        {
            // Only a confirmed dialog goes on to the server call; choosing No leaves everything
            // unchanged.
            if (await UserDialogs.Instance.ConfirmAsync(Translate("Are you sure you want to delete the test?"), Translate("Delete Test"), Translate("Yeah"), Translate("No")))
            {
                await CallServiceFunction(async () =>
                {
                    UserExamsClient k = new UserExamsClient();
                    // The delete request carries just the exam id and the current user id, and the
                    // list reloads only when CheckApiResponse returns true.
                    if (await SharedCommands.CheckApiResponse((await k.DeleteUserExamsAsync(new UserExams() { ID = parameter.Id, UserID = SharedStatuses.Taarrof.TaarrofUser.ID }))))
                    {
                        await LoadExamsWithLoader();
                    }
                    // The 0 only satisfies the delegate's return type; its value is not used here.
                    return 0;
                });
            }
        });

        public IAsyncCommand<AddExamVm> UpdateCommand => new AsyncCommand<AddExamVm>(async (input) =>
        {
            await CallServiceFunction(async () =>
            {
                UserExamsClient k = new UserExamsClient();
                // Every editable field is sent back together with the user id, and PassDate is
                // sent as text in the current culture's short date format.
                if (await SharedCommands.CheckApiResponse((await k.UpdateUserExamsAsync(new UserExams() { ID = input.Id, Title = input.Title, PassDate = input.PassDate.Date.ToShortDateString(), Details = input.Details, CertificateURL = input.CertificateUrl, Degree = input.Degree, UserID = SharedStatuses.Taarrof.TaarrofUser.ID, ReferenceLink = input.ReferenceLink }))))
                {
                    await LoadExamsWithLoader();
                }
                return 0;
            });
        });

        void Button_OnClicked(object sender, EventArgs e)
        {
            // The add page starts with an empty AddExamVm, and its Disappearing event reloads the
            // list once the page closes.
            var z = new AddExamView(true, new AddExamVm());
            z.Disappearing += Page_Disappearing;
            SharedStatuses.NavigationService.PushAsync(z);
        }

        async Task LoadExamsWithLoader()
        {
            await CallServiceFunction(async () =>
            {
                // Exams load first and the result lookup follows, both inside one
                // CallServiceFunction wrapper.
                await LoadRequests();
                var _result2 = await yassirClient.GetStudentExamResultsFromTalvaviaAsync(CurrentAppUser.NationalID.ToString(), "04", "01");

                // The result panel is only ever made visible here; when no object comes back, the
                // panel keeps its previous state.
                if (_result2.ResultObject != null)
                {
                    string btn = _result2.ResultObject.ExamResult;
                    TxtStep.Text = btn;
                    LytStepExamValue.IsVisible = true;
                }
                return 0;
            });

        }


        async Task LoadRequests()
        {
            UserExamsClient f = new UserExamsClient();
            var result = await f.GetAllUserExamsAsync(SharedStatuses.Taarrof.TaarrofUser.ID);
            // A null response or a null ResultObject keeps the current list instead of clearing
            // it.
            if (result != null && result.ResultObject != null)
            {
                ExamsList = new ObservableCollection<AddExamVm>(result.ResultObject.ToList()
                                                                 .Select(t =>
                                                                 {
                                                                     var exam = new AddExamVm
                                                                     {
                                                                         Id = t.ID,
                                                                         Details = t.Details,
                                                                         CertificateUrl = t.CertificateURL,
                                                                         Title = t.Title,
                                                                         Degree = t.Degree,
                                                                         CreatedBy = t.CreatedBy,
                                                                         IsEvvalixExams = t.IsEvvalixExams.HasValue ? t.IsEvvalixExams.Value : false,
                                                                         ReferenceLink = t.ReferenceLink
                                                                     };
                                                                     // When the date text cannot be parsed, PassDate
                                                                     // keeps the default value from AddExamVm.
                                                                     if (DateTime.TryParse(t.PassDate, out DateTime m))
                                                                     {
                                                                         exam.PassDate = m;
                                                                     }
                                                                     return exam;
                                                                 }).OrderBy(x => x.Id).ToArray());
            }
        }

        async void Page_Disappearing(object sender, EventArgs e)
        {
            await LoadExamsWithLoader();
        }



        private void BtnUpdateStep_Clicked(object sender, EventArgs e)
        {
            // The work is posted to the main thread because the reload it triggers updates UI
            // elements.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await CallServiceFunction(async () =>
                {
                    var result = await yassirClient.UpdateStudentExamResultsAsync(CurrentAppUser.NationalID.ToString(), "04", "01", "103", 1, 1);
                    // The list reloads only when the response matches "RES00"; any other response
                    // shows its error message.
                    if (await result.CheckApiResponse("RES00", showErrorMessage: true))
                        await LoadExamsWithLoader();
                    return 0;
                });
            });
        }
    }
}
