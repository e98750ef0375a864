/*
 * Loads acceptance results for the shared user's ID and shows them as a bindable list. The
 * constructor starts LoadGrades. When the announcement is confirmed, LoadGrades keeps the visible
 * tracks, derives display fields for each program and replaces GradesList, and it sets
 * DataIsVisible, raising property changes for both. When it is not confirmed, it marks the shared
 * degree settings as not a degree request and opens the complete-data view instead. Any other
 * result code shows the service message in an alert, and ViewConditions shows a program's
 * information text in an alert.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.CompleteProfile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _QualifyingPrograms : StackLayout
    {
        private ObservableCollection<ProgramAcceptanceVM> _gradesList;
        private bool _dataIsVisible;
        private readonly UnifiedRegisterationClient unifiedRegisterationClient = new UnifiedRegisterationClient();

        public _QualifyingPrograms()
        {
            // Assigned before loading so bindings see an empty, non-null list even when LoadGrades
            // returns early without replacing it.
            GradesList = new ObservableCollection<ProgramAcceptanceVM>();
            InitializeComponent();
            LoadGrades();
        }

        public bool DataIsVisible
        {
            get { return _dataIsVisible; }
            set
            {
                // Skipping equal values avoids raising PropertyChanged when nothing changed.
                if (value == _dataIsVisible)
                    return;
                _dataIsVisible = value;
                OnPropertyChanged(nameof(DataIsVisible));
            }
        }

        public ObservableCollection<ProgramAcceptanceVM> GradesList
        {
            get { return _gradesList; }
            set
            {
                // The collection is compared by reference, so assigning a new collection always
                // notifies, even if it holds the same items.
                if (value == _gradesList)
                    return;
                _gradesList = value;
                OnPropertyChanged(nameof(GradesList));
            }
        }

        public IAsyncCommand<ProgramAcceptanceVM> ViewQualification
        {
            get
            {
                return new AsyncCommand<ProgramAcceptanceVM>(parameter => Task.CompletedTask, null, null);
            }
        }

        public ICommand ViewConditions
        {
            get
            {
                // A new command instance is built on every read of this property.
                return new AsyncCommand<ProgramAcceptanceVM>(async parameter =>
                {
                    await Application.Current.MainPage.DisplayAlert("شروط التأهل", parameter.ProgramInformation, "إغلاق");
                }, null, null);
            }
        }

        private async Task LoadGrades()
        {
            await ServiceCaller.CallServiceFunction<int>(async () =>
            {
                var result = await unifiedRegisterationClient.GetAcceptanceResultAsync(RenbeBex.Services.SharedStatuses.Ibda.IbdaUser.ID);

                if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                {
                    var degreeResult = result.ResultObject;
                    // A found result with no object leaves the list empty and DataIsVisible false.
                    if (degreeResult == null)
                        return 0;

                    var programs = new ObservableCollection<ProgramAcceptanceVM>();

                    if (degreeResult.AnnouncementConfirm == true)
                    {
                        DataIsVisible = true;

                        if (degreeResult.ProgramsAcceptancesStatuses.Any())
                        {
                            // Entries whose TrackVisible is not true are dropped. If the status
                            // list is empty, programs stays empty and GradesList becomes an empty
                            // collection.
                            degreeResult.ProgramsAcceptancesStatuses = degreeResult.ProgramsAcceptancesStatuses.Where(a => a.TrackVisible == true).ToList();
                            programs = new ObservableCollection<ProgramAcceptanceVM>(degreeResult.ProgramsAcceptancesStatuses.ToArray());
                        }

                        foreach (var program in programs)
                        {
                            // These lines read the raw "True" flag, so they must run before the
                            // loop's last line overwrites AcceptanceStatus with the accepted or
                            // not-accepted text. For example, a "True" program becomes Green and
                            // qualified, with its conditions hidden.
                            program.StatusColor = program.AcceptanceStatus == "True" ? "Green" : "DarkGray";
                            program.ConditionsIsVisible = program.AcceptanceStatus != "True" && !program.RegisterationInformationNotAccepted.Contains("لا ينطبق");
                            program.IsQualified = program.AcceptanceStatus == "True";
                            // The register button stays visible only if the server already enabled
                            // it and the program is accepted.
                            program.RegisterButtonVisible = program.RegisterButtonVisible && program.AcceptanceStatus == "True";
                            program.AcceptanceStatus = program.AcceptanceStatus == "True" ? program.RegisterationInformationAccepted : program.RegisterationInformationNotAccepted;
                        }

                        GradesList = programs;
                    }
                    else
                    {
                        // The shared settings object is created on demand so the flag below can be
                        // set.
                        if (AppSettings.EPortDegreesSettings == null)
                            AppSettings.EPortDegreesSettings = new AnnounceDegreeSectionsVisibilitySettingsDTO();

                        AppSettings.EPortDegreesSettings.CurrentRequestIsDegree = false;
                        await SharedCommands.OpenViewInServicePage(new CompleteDataView(), RenbeBex.Services.General.Contracts.ServiceType.NoService, null);
                    }
                }
                else
                {
                    // Any code other than Founded shows the result message and leaves the list as
                    // it was.
                    await Application.Current.MainPage.DisplayAlert("خطأ", result.ResultMessage, "إغلاق");
                }

                return 0;
            }, true, null, null, true);
        }
    }
}
