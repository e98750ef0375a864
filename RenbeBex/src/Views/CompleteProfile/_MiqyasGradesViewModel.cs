/*
 * Backs a screen that shows a student's exam grade announcement, the programs they qualify for and
 * their registration data, with three tab flags choosing which part is shown. LoadStudentGrade
 * runs a chain of service calls for the user in SharedStatuses.Ibda.IbdaUser. It fetches
 * registration data, checks exam eligibility, reads the grade visibility settings (also stored in
 * AppSettings.EPortDegreesSettings), then fetches the acceptance result and any exclusion record,
 * setting the visibility flags as it goes. When the grade is achieved and the settings allow it,
 * it calls LoadQualifiedPrograms, which turns each program's raw acceptance status into a colour,
 * flags and display text. The commands open links, show program conditions, switch tabs, open a
 * certificate page and confirm leaving the screen; most swallow exceptions in empty catch blocks.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Launcher = Xamarin.Essentials.Launcher;
using Uri = System.Uri;

namespace RenbeBex.Views.CompleteProfile
{
    public class _MiqyasGradesViewModel : NotifyPropertyChange
    {

        /// <summary>
        /// One client instance is created with the view model and shared by LoadStudentGrade and
        /// LoadQualifiedPrograms for every service call.
        /// </summary>
        private readonly UnifiedRegisterationClient unifiedRegisterationClient = new UnifiedRegisterationClient();
        /// <summary>
        /// This reads the static SharedStatuses.Ibda.IbdaUser on every access, so it follows any change to that
        /// user.
        /// </summary>
        public User CurrentUser => SharedStatuses.Ibda.IbdaUser;

        /// <summary>
        /// The Grade tab starts selected. ChangeTapCommand sets all three tab flags together, so it
        /// leaves at most one of them true.
        /// </summary>
        bool _gradeTabSelected = true;
        bool _programTabSelected = false;
        bool _personalTabSelected = false;
        bool _degreeVisible = false;
        /// <summary>
        /// This flag starts true, unlike the other visibility flags. Details therefore show unless
        /// LoadStudentGrade turns them off through the settings or a not-achieved result.
        /// </summary>
        bool _degreeDetailsVisible = true;
        bool _degreeNameVisible = false;
        bool _degreeDescriptionVisible = false;
        bool _degreeDetailsDescriptionVisible = false;
        bool _qualifiedProgramsVisible = false;
        bool _noDegreeVisible = false;
        bool _noProgramsVisible = false;
        bool _excludeInfoVisible = false;
        AnnounceDegreeVM _personalData;
        StudentsExcludedDegree _excludeInfo;
        AnnounceDegreeResultVM _announcedGrade;
        List<ProgramAcceptanceVM> _qualifiedProgramsList;
        string _announceResultNotes;
        bool _announceResultNotesVisible;
        double _programsHeight = 0;
        /// <summary>
        /// Set by LoadQualifiedPrograms to the program count times 120d.GetValue(), so the list's
        /// height tracks the number of rows.
        /// </summary>
        double _programsListHeight;
        /// <summary>
        /// Filled with four fixed entries at the start of every LoadStudentGrade call.
        /// </summary>
        List<ProgramAcceptanceVM> _nextProgramsList;
        bool _isNotAchievedVisible;

        public AnnounceDegreeVM CurrentPersonalData
        {
            get => _personalData;
            set => SetProperty(ref _personalData, value);
        }
        public AnnounceDegreeResultVM AnnouncedGrade
        {
            get => _announcedGrade;
            set => SetProperty(ref _announcedGrade, value);
        }
        public StudentsExcludedDegree ExcludeInfo
        {
            get => _excludeInfo;
            set => SetProperty(ref _excludeInfo, value);
        }
        public string AnnounceResultNotes
        {
            get => _announceResultNotes;
            set => SetProperty(ref _announceResultNotes, value);
        }
        public bool AnnounceResultNotesVisible
        {
            get => _announceResultNotesVisible;
            set => SetProperty(ref _announceResultNotesVisible, value);
        }
        public List<ProgramAcceptanceVM> QualifiedProgramsList
        {
            get => _qualifiedProgramsList;
            set => SetProperty(ref _qualifiedProgramsList, value);
        }
        public List<ProgramAcceptanceVM> NextProgramsList
        {
            get => _nextProgramsList;
            set => SetProperty(ref _nextProgramsList, value);
        }

        public bool GradeTabSelected
        {
            get => _gradeTabSelected;
            set => SetProperty(ref _gradeTabSelected, value);
        }
        public bool ProgramTabSelected
        {
            get => _programTabSelected;
            set => SetProperty(ref _programTabSelected, value);
        }
        public bool PersonalTabSelected
        {
            get => _personalTabSelected;
            set => SetProperty(ref _personalTabSelected, value);
        }

        public bool DegreeVisible
        {
            get => _degreeVisible;
            set => SetProperty(ref _degreeVisible, value);
        }

        public bool DegreeDetailsVisible
        {
            get => _degreeDetailsVisible;
            set => SetProperty(ref _degreeDetailsVisible, value);
        }

        public bool DegreeNameVisible
        {
            get => _degreeNameVisible;
            set => SetProperty(ref _degreeNameVisible, value);
        }
        public bool DegreeDescriptionVisible
        {
            get => _degreeDescriptionVisible;
            set => SetProperty(ref _degreeDescriptionVisible, value);
        }

        public bool IsNotAchievedVisible
        {
            get => _isNotAchievedVisible;
            set => SetProperty(ref _isNotAchievedVisible, value);
        }

        public bool DegreeDetailsDescriptionVisible
        {
            get => _degreeDetailsDescriptionVisible;
            set => SetProperty(ref _degreeDetailsDescriptionVisible, value);
        }

        public bool QualifiedProgramsVisible
        {
            get => _qualifiedProgramsVisible;
            set => SetProperty(ref _qualifiedProgramsVisible, value);
        }

        public bool NoDegreeVisible
        {
            get => _noDegreeVisible;
            set => SetProperty(ref _noDegreeVisible, value);
        }

        public bool NoProgramsVisible
        {
            get => _noProgramsVisible;
            set => SetProperty(ref _noProgramsVisible, value);
        }

        public bool ExcludeInfoVisible
        {
            get => _excludeInfoVisible;
            set => SetProperty(ref _excludeInfoVisible, value);
        }

        public double ProgramsHeight
        {
            get => _programsHeight;
            set
            {
                SetProperty(ref _programsHeight, value);
            }
        }
        public double ProgramsListHeight
        {
            get => _programsListHeight;
            set => SetProperty(ref _programsListHeight, value);
        }


        /// <summary>
        /// Each read of this property builds a new command. It shows the tapped program's
        /// ProgramInformation in an alert with a fixed title and close button.
        /// </summary>
        public ICommand ViewConditions =>
    new AsyncCommand<ProgramAcceptanceVM>(async (parameter) =>
    {
        await Application.Current.MainPage.DisplayAlert("شروط التأهل", parameter.ProgramInformation, "إغلاق");
    });

        /// <summary>
        /// Opens the tapped program's RegisterButtonNavigationUrl, which for NextProgramsList
        /// entries is one of the fixed addresses set in LoadStudentGrade.
        /// </summary>
        public ICommand ViewQualification =>
    new AsyncCommand<ProgramAcceptanceVM>(async (parameter) =>
    {
        await LinkLauncher.OpenAsync(parameter.RegisterButtonNavigationUrl);
    });



        public Command<string> OpenProgramUriCommand => new Command<string>(
           async (url) =>
           {
               try
               {
                   var valid = url?.Trim().ToLower();
                   if (valid == null)
                       return;
                   if (!valid.StartsWith("https") && !valid.StartsWith("http"))
                   {
                       valid = $"http://{valid}";
                   }
                       
                   // Unlike OpenUriCommand, this passes a second text argument to
                   // LinkLauncher.OpenAsync along with the URL.
                   await LinkLauncher.OpenAsync(valid, "تفاصيل البرنامج");
               }
               catch (Exception ex)
               {

               }
           });


        /// <summary>
        /// The parameter is the tab name passed from the view. A name other than the three cases
        /// leaves every flag as it was, and a non-string parameter throws on the cast, which the
        /// empty catch swallows.
        /// </summary>
        public Command ChangeTapCommand => new Command(tab =>
        {
            try
            {
                string btn = (string)tab;
                switch (btn)
                {
                    case "Grade":
                        GradeTabSelected = true;
                        ProgramTabSelected = false;
                        PersonalTabSelected = false;
                        break;
                    case "Program":
                        GradeTabSelected = false;
                        ProgramTabSelected = true;
                        PersonalTabSelected = false;
                        break;
                    case "Personal":
                        GradeTabSelected = false;
                        ProgramTabSelected = false;
                        PersonalTabSelected = true;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            { }
        });

        public Command OpenUriCommand => new Command(async (url) =>
        {
            try
            {
                string urlData = (string)url;
                if (urlData == null)
                    return;
                var valid = urlData.Trim().ToLower();
                if (!valid.StartsWith("https") && !valid.StartsWith("http"))
                {
                    valid = $"http://{valid}";
                }
                await LinkLauncher.OpenAsync(valid);
            }
            catch (Exception ex)
            { }

        });
        /// <summary>
        /// Posts the work to the main thread and runs it through ServiceCaller.CallServiceFunction.
        /// It does nothing until LoadStudentGrade has set AnnouncedGrade with a non-empty
        /// ExamUserIDEnc.
        /// </summary>
        public Command PrintCommand => new Command(() =>
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await ServiceCaller.CallServiceFunction(async () =>
                    {
                        try
                        {
                            if (AnnouncedGrade != null)
                            {
                                // ExamUserIDEnc is put into the query string exactly as received,
                                // with no encoding step here.
                                if (!string.IsNullOrEmpty(AnnouncedGrade.ExamUserIDEnc))
                                    await Launcher.OpenAsync(new Uri($"https://services.foundation-portal.example/Users/EPortfolio/Users/Pages/UserExamCertificate.aspx?ueID={AnnouncedGrade.ExamUserIDEnc}"));
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                        // The wrapper needs the lambda to return a value; this command ignores it.
                        return 0;
                    });
                }
                catch (Exception ex)
                { }
            });
        });

        /// <summary>
        /// Ignores the command parameter and always opens the same fixed qualifications page.
        /// </summary>
        public ICommand OpenQualifyingPageCommand => new Command(async (object parameter) =>
        {
            await LinkLauncher.OpenAsync("https://services.foundation-portal.example/PaymentProcedures/Pages/DegreesAnnouncementQualifications.aspx");
        });


        /// <summary>
        /// Asks for confirmation with translated texts, then pops the page only when MainPage is a
        /// NavigationPage; with any other root page a confirmed exit does nothing. PopAsync is not
        /// awaited.
        /// </summary>
        public Command GoBackCommand => new Command(async () => 
        {
            Device.BeginInvokeOnMainThread(async () =>
            {
                if (await UserDialogs.Instance.NewConfirmAsync(RenbeBex.MarkupExtension.TranslateExtension.Translate("Are you sure you want to exit the service?"), RenbeBex.MarkupExtension.TranslateExtension.Translate("Confirm"), RenbeBex.MarkupExtension.TranslateExtension.Translate("Yeah"), RenbeBex.MarkupExtension.TranslateExtension.Translate("No")))
                {
                    (Application.Current.MainPage as NavigationPage)?.PopAsync();
                }
            });
        });
        /// <summary>
        /// Each early return leaves the screen in one outcome. Not eligible shows the no-degree
        /// view, an exclusion record shows the exclusion view, and an empty degree shows the
        /// no-degree view. Otherwise the degree is shown and then either the qualified programs or
        /// the no-programs message. Every step runs inside one ServiceCaller.CallServiceFunction
        /// call, and any exception ends the load silently.
        /// </summary>
        public async Task LoadStudentGrade()
        {
            // Built before any service call, so the fixed list of four programs is there even when
            // the calls below fail. In these entries RegisterButtonText holds image file names.
            NextProgramsList = new List<ProgramAcceptanceVM>()
            {
                new ProgramAcceptanceVM()
                {
                 RegisterButtonNavigationUrl = "https://www.foundation-portal.example/Ar/programs/competitions/mawhoob/Pages/default.aspx",
               RegisterButtonText = "prog1.png",
                },
                new ProgramAcceptanceVM()
                {
                  RegisterButtonNavigationUrl = "https://www.math-contest.example/Pages/default.aspx",
               RegisterButtonText = "prog2.png",
                },
                new ProgramAcceptanceVM()
                {
                   RegisterButtonNavigationUrl = "https://www.informatics-contest.example/Pages/default.aspx",
               RegisterButtonText = "prog3.png",
                },
                new ProgramAcceptanceVM()
                {
                   RegisterButtonNavigationUrl = "https://www.foundation-portal.example/Ar/programs/competitions/Ibdaa/Pages/default.aspx",
               RegisterButtonText = "prog4.png",
                }
            };
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    // Clears the exclusion view left by an earlier load before the new lookups
                    // decide whether to show it again.
                    ExcludeInfoVisible = false;
                    var chekc = await unifiedRegisterationClient.GetRegisterationInformationAsync(SharedStatuses.Ibda.IbdaUser.ID);
                    // CurrentPersonalData is assigned only when the record is found; otherwise it
                    // keeps whatever it held before.
                    if (chekc.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        CurrentPersonalData = chekc.ResultObject;
                    }
                    var result = await unifiedRegisterationClient.CheckCheckMeqiyasExamUsersAsync(SharedStatuses.Ibda.IbdaUser.ID);
                    // A false result means the student has no exam record to show. The load stops
                    // here, before the settings or the grade are fetched.
                    if (!result.ResultObject)
                    {
                        NoDegreeVisible = true;
                        return 0;
                    }
                    var gradesSettings = await unifiedRegisterationClient.CheckGradesVisibility(SharedStatuses.Ibda.IbdaUser.ID);
                    // Stored globally even when null, so later reads of
                    // AppSettings.EPortDegreesSettings, including the one below, see this call's
                    // result.
                    AppSettings.EPortDegreesSettings = gradesSettings;
                    if (gradesSettings != null)
                    {
                        // NoDegreeVisible starts as the inverse of the settings flag; the steps
                        // below can still change both.
                        DegreeVisible = gradesSettings.ExamResultVisible;
                        NoDegreeVisible = !DegreeVisible;
                        AnnounceResultNotes = gradesSettings.ExamAnnounceResultNotes;
                        AnnounceResultNotesVisible = !string.IsNullOrEmpty(AnnounceResultNotes);                    
                    }

                    // Any result code other than Founded skips the whole grade display and shows
                    // the returned ResultMessage in an error alert.
                    var gradesAnnouncement = await unifiedRegisterationClient.GetAcceptanceResultAsync(SharedStatuses.Ibda.IbdaUser.ID);
                    if (gradesAnnouncement.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        var result2 = await unifiedRegisterationClient.GetStudentsExcludedDegreeAsync(SharedStatuses.Ibda.IbdaUser.ID);
                        if (result2.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                        {
                            // The ResultObject is turned into a string and parsed into
                            // StudentsExcludedDegree. A non-null record hides the degree and
                            // programs, shows the exclusion view and ends the load.
                            ExcludeInfo = JsonConvert.DeserializeObject<StudentsExcludedDegree>(result2.ResultObject.ToString());
                            if (ExcludeInfo != null)
                            {
                                DegreeVisible = false;
                                QualifiedProgramsVisible = false;
                                ExcludeInfoVisible = true;
                                return 0;
                            }
                        }
                        // The empty-degree check runs for every student who is not excluded,
                        // whether or not the exclusion lookup found a record.
                        if (string.IsNullOrEmpty(gradesAnnouncement.ResultObject.QiyasDegree))
                        {
                            NoDegreeVisible = true;
                            DegreeVisible = false;
                            return 0;
                        }
                        // Each of these flags is true only when its value is true.
                        DegreeNameVisible = gradesAnnouncement.ResultObject.QiyasDegreeRangeVisible == true;
                        if (AppSettings.EPortDegreesSettings != null)
                        {
                            // Reads back the same settings object stored from gradesSettings
                            // above.
                            DegreeDetailsVisible = AppSettings.EPortDegreesSettings.AllDegreeTypesDescriptionVisible;
                        }
                            
                        DegreeDescriptionVisible = gradesAnnouncement.ResultObject.QiyasDegreeDescriptionVisible == true;
                        DegreeDetailsDescriptionVisible = gradesAnnouncement.ResultObject.QiyasDegreePartsDescriptionsIsVisable == true;
                        AnnouncedGrade = gradesAnnouncement.ResultObject;
                        IsNotAchievedVisible = gradesAnnouncement.ResultObject.IsNotAcheved;
                        // A not-achieved result hides the degree details and the notes that the
                        // settings may have turned on above.
                        if (gradesAnnouncement.ResultObject.IsNotAcheved)
                        {
                            DegreeDetailsVisible = false;
                            AnnounceResultNotesVisible = false;
                        }
                        if (!gradesAnnouncement.ResultObject.IsNotAcheved)
                        {
                            // The settings flag DegreesDescriptionVisible is what decides between
                            // loading the qualified programs and showing the no-programs message.
                            if (gradesSettings.DegreesDescriptionVisible)
                            {
                                QualifiedProgramsVisible = true;
                                // Awaited, so the program list is filled before LoadStudentGrade
                                // finishes.
                                await LoadQualifiedPrograms();
                            }
                            else
                            {
                                NoProgramsVisible = true;
                            }
                        }
                        else
                        {
                            QualifiedProgramsVisible = false;
                            NoProgramsVisible = true;
                        }
                    } 
                    else
                    {
                        await Application.Current.MainPage.DisplayAlert("خطأ", gradesAnnouncement.ResultMessage, "إغلاق");
                    }
                }
                catch (Exception ex)
                { }
                // The returned number is not used by this method.
                return 0;
            });
        }
        /// <summary>
        /// Fetches the student's track acceptance results and prepares them for display. A result
        /// code other than Founded leaves QualifiedProgramsList and the heights unchanged.
        /// </summary>
        private async Task LoadQualifiedPrograms()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    var result = await unifiedRegisterationClient.GetTrackAcceptanceResultAsync(SharedStatuses.Ibda.IbdaUser.ID);
                    if (result.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                    {
                        List<ProgramAcceptanceVM> programs = result.ResultObject;
                        
                        foreach (var program in programs)
                        {
                            // Only the status strings "True" and "1" count as accepted. For
                            // example "1" gives Green, hidden conditions, IsQualified true and a
                            // register button kept only if the service already marked it visible.
                            // "0" gives DarkGray, visible conditions, IsQualified false and a
                            // hidden button.
                            program.StatusColor = (program.AcceptanceStatus == "True" || program.AcceptanceStatus == "1") ? "Green" : "DarkGray";
                            // Conditions are hidden for "True" and "1", the same values the
                            // qualified checks below accept.
                            program.ConditionsIsVisible = !(program.AcceptanceStatus == "True" || program.AcceptanceStatus == "1");
                            program.IsQualified = (program.AcceptanceStatus == "True" || program.AcceptanceStatus == "1");
                            program.RegisterButtonVisible = program.RegisterButtonVisible && (program.AcceptanceStatus == "True" || program.AcceptanceStatus == "1");
                            // This overwrites the raw status with display text, so it must stay
                            // after every line above that tests the raw value. "True" and "1"
                            // pick the accepted text; any other value picks the not-accepted
                            // text.
                            program.AcceptanceStatus = (program.AcceptanceStatus == "True" || program.AcceptanceStatus == "1") ? program.RegisterationInformationAccepted: program.RegisterationInformationNotAccepted;
                           
                        }
                        // For example, three programs give a height of 3 × 120d.GetValue(); an
                        // empty list gives 0.
                        ProgramsListHeight = programs.Count * 120d.GetValue();
                        QualifiedProgramsList = programs;
                        // An empty result shows the no-programs message while
                        // QualifiedProgramsVisible stays as LoadStudentGrade set it.
                        if(QualifiedProgramsList == null || !QualifiedProgramsList.Any())
                        {
                            NoProgramsVisible = true;
                        }
                    }
                }
                catch (Exception ex)
                { }
                return 0;
            });
        }
    }
}
