/*
 * Shows the follow-up files for one international program chosen from the list given to the
 * constructor. Setting CurrentProgram finds that program's full data and starts LoadData. LoadData
 * first checks whether follow-up is terminated, then asks whether the user's general follow-up
 * files are approved. If they are, it loads the current stage's files and fills the stage filter
 * at the same time; if not, it shows the general files. Choosing another stage in the filter, or
 * coming back from the item edit page, reloads the files for the selected stage, but files are
 * fetched only for the program's current stage.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.InternationalProgramsService;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.InternationalPrograms.Followups.NewDesign
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _NewFollowupsPage : ContentPage
    {
        /// <summary>
        /// Read once when the page is built, then passed as the user id to every service call
        /// below.
        /// </summary>
        readonly int _currentUserId = Services.SharedStatuses.Ibda.IbdaUser.ID;
        readonly FollowUpFilesClient _followUpFilesClient = new FollowUpFilesClient();
        readonly LinkProgramStudentsClient _linkProgramStudentsClient = new LinkProgramStudentsClient();

        private FollowUpFileBase[] _followupFiles;
        InternationalProgram _program;
        List<InternationalProgram> _programs;
        bool _isCurrentPhase = true;
        string _phaseTitle;
        
        /// <summary>
        /// The setter compares references, so assigning the same array again raises no change
        /// notification.
        /// </summary>
        public FollowUpFileBase[] FollowupFiles
        {
            get => _followupFiles;
            set
            {
                if (value != _followupFiles)
                {
                    _followupFiles = value;
                    OnPropertyChanged(nameof(FollowupFiles));
                }
            }
        }

        public string PhaseTitle
        {
            get => _phaseTitle;
            set
            {
                if (value != _phaseTitle)
                {
                    _phaseTitle = value;
                    OnPropertyChanged(nameof(PhaseTitle));
                }
            }
        }
        /// <summary>
        /// The list must hold at least one program, because the first lookup item is selected at
        /// once; an empty list throws at ProgramsList[0]. Setting CurrentProgram here, before
        /// InitializeComponent, already starts a first load.
        /// </summary>
        public _NewFollowupsPage(List<InternationalProgram> programs)
        {
            _programs = programs;
            ProgramsList = programs.Select(a => new LookupValue
            {
                Id = a.ID,
                Value = a.ProgramName,
                Name = a.ProgramName
            }).ToList();
            CurrentProgram = ProgramsList[0];
            InitializeComponent();
        }


        List<LookupValue> _programsList;
        public List<LookupValue> ProgramsList
        {
            get => _programsList;
            set
            {
                _programsList = value;
                OnPropertyChanged(nameof(ProgramsList));
            }
        }

        LookupValue _currentprogram;
        public LookupValue CurrentProgram
        {
            get => _currentprogram;
            set
            {
                _currentprogram = value;
                // The lookup ids are built from _programs, so any item taken from ProgramsList
                // finds its program here.
                CurrentProgramData = _programs.FirstOrDefault(a => a.ID == _currentprogram.Id);
                OnPropertyChanged(nameof(CurrentProgram));
                // The returned task is not awaited, so the setter returns before loading finishes.
                LoadData();
            }
        }

        public InternationalProgram CurrentProgramData
        {
            get => _program;
            set
            {
                _program = value;
                OnPropertyChanged(nameof(CurrentProgramData));
            }
        }

        /// <summary>
        /// Reloads every time the page appears, in addition to the load started by choosing a
        /// program.
        /// </summary>
        protected override async void OnAppearing()
        {
            await LoadData();
        }
       
       

        /// <summary>
        /// Opening details of items
        /// </summary>
        public IAsyncCommand<FollowUpFileBase> OpenDetailsCommand =>
            new AsyncCommand<FollowUpFileBase>(async followupFile =>
            {
                // A null item does nothing.
                if (followupFile != null)
                {
                    var newrpage = new _NewEditFollowupItemPage(followupFile);
                    newrpage.ActionWhenBack(async () =>
                    {
                        // When the edit page closes, the files for the stage selected in the
                        // filter are reloaded; if nothing is selected, the null id makes
                        // LoadStageFiles show the general files.
                        await LoadStageFiles(CategoriesSelectionControl?.SelectedItem?.Id);
                       
                    });
                    await SharedStatuses.NavigationService.PushAsync(newrpage);
                }
            });

        public IAsyncCommand OpenCommentsPageCommand => new AsyncCommand(async () => 
        {
            // The comments page gets the same stage items that the filter currently shows.
            await SharedStatuses.NavigationService.PushAsync(new Comments.FollowUpCommentsPage(CategoriesSelectionControl.Items));
        });
        public bool IsCurrentPhase
        {
            get => _isCurrentPhase;
            set
            {
                _isCurrentPhase = value;
                OnPropertyChanged(nameof(IsCurrentPhase));
            }
        }

        bool _isTerminated;

        public bool IsTerminated
        {
            get => _isTerminated;
            set
            {
                _isTerminated = value;
                OnPropertyChanged(nameof(IsTerminated));
            }
        }

        public IAsyncCommand OpenOtherInfoPopup => new AsyncCommand(async () =>
        {
            await SharedStatuses.NavigationService.PushPopupAsync(new _NewFollowupsDetailsPopup(_program));
        });

        /// <summary>
        /// Loading data
        /// </summary>
        async Task LoadData()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                // For a terminated program, loading stops here and the file list and title keep
                // their earlier values.
                if (_program.FollowUpTerminated == true)
                {
                    IsTerminated = true;
                    return 0;
                }
                else
                {
                    IsTerminated = false;
                }


                var isGeneralFileApprovedResponse = await _followUpFilesClient.IsGeneralFollowUpFilesApprovedAsync(_currentUserId);
                if (await SharedCommands.CheckApiResponse(isGeneralFileApprovedResponse, "OPP00|ERR00", showErrorMessage: true, showSuccessMessage: false))
                {
                    // A null result counts as not approved, so the general files are shown.
                    if (isGeneralFileApprovedResponse.ResultObject ?? false)
                    {
                        // Both calls use the program's current stage id. The title is set only
                        // after both finish, from the selection that ShowStagesFilter made.
                        await Task.WhenAll(LoadStageFiles(_program.CurrentFollowUpStatusID), ShowStagesFilter(_program.CurrentFollowUpStatusID));
                        if (CategoriesSelectionControl != null && CategoriesSelectionControl.SelectedItem != null)
                        {
                            PhaseTitle = "Current Status: " + CategoriesSelectionControl.SelectedItem.Name;
                        }
                    }
                    else
                    {
                        await LoadGeneralFiles();
                        PhaseTitle = "General Files";
                    }
                }                    
                return 0;
            });
        }

        async Task LoadGeneralFiles()
        {
              var response = await _followUpFilesClient.GetGeneralFilesAsync(_currentUserId);
              // If the response check fails, the previous files and IsCurrentPhase are left as
              // they were.
              if (await SharedCommands.CheckApiResponse(response, "OPP00|RES00|RES-1|RES02"))
              {
                  FollowupFiles = response.ResultObject;
                  IsCurrentPhase = true;
              }
        }

        /// <summary>
        /// Load stage files
        /// </summary>
        async Task LoadStageFiles(int? stageId)
        {           
            // With no stage to show, the general files are loaded instead.
            if (stageId == null)
            {
                await LoadGeneralFiles();
                return;
            }
            // Example: if the current status is 3 and stage 2 is selected, this is false and the
            // list is emptied, because files are fetched only for the current stage.
            IsCurrentPhase = _program.CurrentFollowUpStatusID == stageId;
            if (IsCurrentPhase)
            {
                var filesResponse = await _linkProgramStudentsClient.GetLinkProgramStudentFollowupFilesAsync(_currentUserId, _program.ProgramID, stageId);
                if (await SharedCommands.CheckApiResponse(filesResponse, "OPP00|RES00|RES-1|RES02"))
                {
                    FollowupFiles = filesResponse.ResultObject;
                }
            }
            else
            {
                FollowupFiles = new FollowUpFileBase[0];
                IsCurrentPhase = false;
            }
        }

        /// <summary>
        /// Enabling category filter in case follow-ups are approved
        /// </summary>
        async Task ShowStagesFilter(int? stageId)
        {
            var stagesResponse = await _followUpFilesClient.GetFollowUpStatusesAsync(stageId);
            // The filter is made visible even when no statuses come back, and then it keeps its
            // earlier items.
            CategoriesSelectionControl.IsVisible = true;

            if (stagesResponse.ResultObject != null)
            {
                // Only stages up to the current one are kept; with statuses 1 to 5 and a current
                // status of 3, the filter lists 1, 2 and 3.
                var categories = stagesResponse.ResultObject
                    .Where(x => x.ID <= _program.CurrentFollowUpStatusID)
                    .Select(x => new LookupValue { Id = x.ID, Name = x.Name })
                    .ToList();

                CategoriesSelectionControl.Items = categories;
                // The selection is null if stageId is not among the kept stages.
                CategoriesSelectionControl.SelectedItem = categories.FirstOrDefault(x => x.Id == stageId);
            }
        }

        /// <summary>
        /// Reloads the files for the newly selected stage; a cleared selection leaves the list
        /// unchanged.
        /// </summary>
        private async void SelectedCategoryChanged()
        {
            if (CategoriesSelectionControl.SelectedItem != null)
            {
                await LoadStageFiles(CategoriesSelectionControl.SelectedItem.Id);
            }
        }
    }
}
