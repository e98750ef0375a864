/*
 * Shows a user's follow-up files for an international program and lets them browse the files by
 * follow-up stage. When the page appears, it asks the service whether the general follow-up files
 * are approved. If they are, it loads the current stage's files and fills the stage filter at the
 * same time; otherwise it loads the general files. Picking a stage, or coming back from a file's
 * edit page, reloads through the same stage loader, which falls back to the general files when no
 * stage id is given. FollowupFiles, IsCurrentPhase and PhaseTitle raise change notifications so
 * the bound view refreshes.
 */
#region

using System;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.InternationalProgramsService.Client;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using RenbeBex.Views.InternationalPrograms.Followups.Comments;
using PubSub;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace RenbeBex.Views.InternationalPrograms.Followups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FollowupsPage : ContentPage
    {
        private FollowUpFileBase[] _followupFiles;
        /// <summary>
        /// The user ID is read once, when the page is built, and every request this page makes
        /// reuses it.
        /// </summary>
        private readonly int _currentUserId = RenbeBex.Services.SharedStatuses.Ibda.IbdaUser.ID;
        private readonly FollowUpFilesClient _followUpFilesClient = new FollowUpFilesClient();
        private readonly LinkProgramStudentsClient _linkProgramStudentsClient = new LinkProgramStudentsClient();
        private readonly InternationalProgram _program;
        /// <summary>
        /// Starts true, and each stage load or general-files load sets it again.
        /// </summary>
        private bool _isCurrentPhase = true;
        private string _phaseTitle;

        public FollowupsPage(InternationalProgram program)
        {
            try
            {
                _program = program;
                InitializeComponent();
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Each read of this property builds a new command, and the command does nothing when given
        /// a null file.
        /// </summary>
        public IAsyncCommand<FollowUpFileBase> OpenDetailsCommand => new AsyncCommand<FollowUpFileBase>(async followupFile =>
        {
            if (followupFile is null)
                return;
            
            var detailsPage = new EditFollowupItemPage(followupFile);

            // When the user returns from the edit page, the selected stage's files are reloaded.
            // With no selection the id is null, so LoadStageFiles loads the general files instead.
            detailsPage.ActionWhenBack(async () =>
            {
                await LoadStageFiles(CategoriesSelectionControl?.SelectedItem?.Id);
            });

            await SharedStatuses.NavigationService.PushAsync(detailsPage);
        });

        public FollowUpFileBase[] FollowupFiles
        {
            get => _followupFiles;
            set
            {
                // This is a reference comparison: assigning the same array instance raises no
                // notification, but a new array with identical contents does.
                if (value == _followupFiles) return;
                _followupFiles = value;
                OnPropertyChanged();
            }
        }

        public IAsyncCommand OpenCommentsPageCommand => new AsyncCommand(async () =>
        {
            // The comments page gets the stage items currently held by the filter.
            await SharedStatuses.NavigationService.PushAsync(new FollowUpCommentsPage(CategoriesSelectionControl.Items));
        });

        public bool IsCurrentPhase
        {
            get => _isCurrentPhase;
            set
            {
                if (value == _isCurrentPhase) return;
                _isCurrentPhase = value;
                OnPropertyChanged();
            }
        }

        public IAsyncCommand OpenOtherInfoPopup => new AsyncCommand(async () =>
        {
            await SharedStatuses.NavigationService.PushPopupAsync(new FollowupsDetailsPopup(_program), true);
        });

        public string PhaseTitle
        {
            get => _phaseTitle;
            set
            {
                if (value == _phaseTitle) return;
                _phaseTitle = value;
                OnPropertyChanged();
            }
        }
        
        
        protected override async void OnAppearing()
        {
            // The page's state changes only through its properties, and the returned 0 is not used
            // here.
            await ServiceCaller.CallServiceFunction(async () =>
            {
                try
                {
                    var isGeneralFileApprovedResponse =
                        await _followUpFilesClient.IsGeneralFollowUpFilesApprovedAsync(_currentUserId);

                    if (await isGeneralFileApprovedResponse.CheckApiResponse("OPP00|ERR00", null, null, false, true,
                        null, null))
                    {
                        // A null ResultObject is handled like false, so the general files are
                        // shown.
                        if (isGeneralFileApprovedResponse.ResultObject != null &&
                            isGeneralFileApprovedResponse.ResultObject.Value)
                        {
                            // Both loads run at the same time. ShowStagesFilter sets the filter's
                            // SelectedItem, which the title line reads, so the title is set only
                            // after both have finished.
                            await Task.WhenAll(LoadStageFiles(_program.CurrentFollowUpStatusID),
                                ShowStagesFilter(_program.CurrentFollowUpStatusID));

                            if (CategoriesSelectionControl?.SelectedItem != null)
                                PhaseTitle = $"Current Status: {CategoriesSelectionControl.SelectedItem.Name}";
                        }
                        else
                        {
                            await LoadGeneralFiles();
                            PhaseTitle = "General Files";
                        }
                    }
                }
                catch (Exception e)
                {
                }

                return 0;
            }, true, null, null, true);
        }

        private async Task LoadGeneralFiles()
        {
            var response = await _followUpFilesClient.GetGeneralFilesAsync(_currentUserId);

            // The list is replaced only when the response check passes; otherwise the previously
            // shown files remain.
            if (await response.CheckApiResponse("OPP00|RES00|RES-1|RES02", null, null, true, true, null, null))
            {
                FollowupFiles = response.ResultObject;
                IsCurrentPhase = true;
            }
        }

        private async Task LoadStageFiles(int? stageId)
        {
            if (stageId is null)
                await LoadGeneralFiles();
            else
            {
                // Files are fetched only for the program's current stage. For example, with
                // current status 3 and stage 2 picked, IsCurrentPhase becomes false and the list
                // is emptied.
                IsCurrentPhase = _program.CurrentFollowUpStatusID == stageId;
                if (IsCurrentPhase)
                {
                    var filesResponse =
                        await _linkProgramStudentsClient.GetLinkProgramStudentFollowupFilesAsync(_currentUserId,
                            _program.ProgramID, stageId);
                    if (await filesResponse.CheckApiResponse("OPP00|RES00|RES-1|RES02", null, null, true, true,
                        null, null))
                        FollowupFiles = filesResponse.ResultObject;
                }
                else
                {
                    FollowupFiles = new FollowUpFileBase[] { };
                    IsCurrentPhase = false;
                }
            }
        }

        private async Task ShowStagesFilter(int? stageId)
        {
            var response = await _followUpFilesClient.GetFollowUpStatusesAsync(stageId);
            // The filter is made visible before the response is examined, so it shows even when
            // ResultObject is null and no items are set.
            CategoriesSelectionControl.IsVisible = true;
            
            if (response.ResultObject != null)
            {
                // Only statuses up to the program's current one are offered. With current status
                // 3, IDs 1, 2 and 3 are kept and 4 is dropped.
                var items = response.ResultObject.Where(x => x.ID <= _program.CurrentFollowUpStatusID)
                    .Select(x => new LookupValue
                    {
                        Id = x.ID,
                        Name = x.Name
                    }).ToList();

                CategoriesSelectionControl.Items = items;
                // This selects the entry whose Id equals stageId, or null if no entry matches.
                CategoriesSelectionControl.SelectedItem = items.FirstOrDefault(x => x.Id == stageId);
            }
        }

        private async void SelectedCategoryChanged()
        {
            // A cleared selection is ignored. Otherwise the chosen stage is reloaded, which also
            // recomputes IsCurrentPhase.
            if (CategoriesSelectionControl.SelectedItem is null)
                return;

            await LoadStageFiles(CategoriesSelectionControl.SelectedItem.Id);
        }
    }
}
